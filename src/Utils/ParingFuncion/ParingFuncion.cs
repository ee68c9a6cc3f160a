/*
 * Cantor pairing: packs two shorts into one int and unpacks it again.
 */
namespace LorreVia.Utils.ParingFuncion
{
    using System;
    using System.Collections.Generic;

    public class ParingFuncion
    {
        public static int Encode(short integer1, short integer2)
        {
            // Example: Encode(2, 3) = 5·6/2 + 3 = 18; Decode(18) finds w = 5, then 20 − 18 = 2 and
            // 18 − 15 = 3.
            return (int)(((long)integer1 + integer2) * (integer1 + integer2 + 1) / 2 + integer2);
        }

        public static KeyValuePair<short, short> Decode(int encodedInt)
        {
            int w = (int)Math.Floor((-1d + Math.Sqrt(1d + 8d * encodedInt)) / 2d);
            int integer1 = (w * (w + 3) / 2) - encodedInt;
            int integer2 = encodedInt - (w * (w + 1) / 2);

            return new KeyValuePair<short, short>((short)integer1, (short)integer2);
        }
    }
}
