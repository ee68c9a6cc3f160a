namespace LorreVia.Networking
{
    /// <summary>
    /// Only these two get a UnityWebRequest built.
    /// </summary>
    public enum HttpRequestType
    {
        GET,
        POST
    }

    /// <summary>
    /// HTTP status codes, and InternalClientError for a fault on this side
    /// </summary>
    public enum HttpResponseStatus
    {
        /// <summary>
        /// -1 can never collide with a real HTTP status code.
        /// </summary>
        InternalClientError = -1,
        Success = 200,
        BadRequest = 400,
        Unauthorized = 401,
        InternalServerError = 500
    }

    /// <summary>
    /// Status written by the server in its response
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Matched by name against the "status" field. Enum.Parse is case-sensitive, so the text
        /// must read exactly like this.
        /// </summary>
        Success,
        Failed
    }
}
