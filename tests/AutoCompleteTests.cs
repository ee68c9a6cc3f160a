using System.Collections;
using System.Collections.Generic;
using LorreVia.Platform.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace LorreVia.Tests
{
    // The app's field: it looks cities up over two frames and keeps the one picked.
    public class CityField : AutoCompleteField<string>
    {
        public PickList _List;
        public string Chosen;
        public List<string> Lookups = new List<string>();

        protected override RadioListView<string> SuggisionsListView => _List;

        protected override IEnumerator GetAutoCompleteSuggsions(string inputValue)
        {
            Lookups.Add(inputValue);
            yield return null;
            FillSuggsions(new List<string>() { inputValue + "is", inputValue + "ma" });
            _LoadingIndicator.SetActive(false);
            yield return true;
        }

        protected override void OnFillSuggission(string selectedData) => Chosen = selectedData;
    }

    public class AutoCompleteTests : EngineTest
    {
        private readonly CityField mField;
        private readonly GameObject mSuggestions;
        private readonly GameObject mLoading;

        public AutoCompleteTests()
        {
            mSuggestions = new GameObject("Suggestions");
            mSuggestions.SetActive(false);
            mLoading = new GameObject("Loading");
            var go = new GameObject("City");
            go.SetActive(false);
            mField = go.AddComponent<CityField>();
            mField._Text = go.AddComponent<InputField>();
            mField._IsEditable = true;
            mField._EditButton = UiTests.Button(mField);
            mField._List = UiTests.List<PickList, PickItem>();
            mField._List._OnItemClickCB = new OnListViewItemSelected();
            mField._List._OnItemClickCB.AddListener(mField.OnItemSelected);
            Set(mField, "_SuggisionsPanel", mSuggestions);
            Set(mField, "_LoadingIndicator", mLoading);
            go.SetActive(true);
            EngineHost.Step();
        }

        [Fact]
        public void J22_TypingLooksUpAndPickingFillsTheField()
        {
            Assert.False(mField._EditButton._Button.gameObject.activeSelf);
            mField.OnValueUpdated("Par");
            Assert.Equal(new[] { "Par" }, mField.Lookups);
            Assert.True(mLoading.activeSelf);
            EngineHost.Step(2);
            Assert.Equal((true, false), (mSuggestions.activeSelf, mLoading.activeSelf));
            Assert.Equal("Parma", UiTests.Text(UiTests.Item<PickItem>(mField._List, 1)));

            UiTests.Item<PickItem>(mField._List, 1).OnToggle(true);
            Assert.Equal("Parma", mField.Chosen);
            Assert.Equal((false, false, true), (mField._AllowEditing, mSuggestions.activeSelf, mField._EditButton._Button.gameObject.activeSelf));
            Assert.Equal(0, mField._List._ItemsPanel.transform.childCount);
            mField.OnClickEdit();
            Assert.Equal((true, false), (mField._AllowEditing, mField._EditButton._Button.gameObject.activeSelf));
        }

        [Fact]
        public void J22_ResetStopsTheLookupAndClearsTheField()
        {
            mField.Fill("Par");
            mField.Reset();
            Assert.Equal("", mField.GetText());
            mField.OnValueUpdated("Lon");
            mField.Reset();
            EngineHost.Step(3);
            Assert.False(mSuggestions.activeSelf);
            Assert.Equal(0, mField._List._ItemsPanel.transform.childCount);
        }

        [Fact]
        public void J22_ShortOrLockedInputHidesTheSuggestions()
        {
            mField.OnValueUpdated("Pa");
            Assert.Empty(mField.Lookups);
            Assert.False(mSuggestions.activeSelf);
            mField.EnableEditing(false);
            mField.OnValueUpdated("Paris");
            Assert.Empty(mField.Lookups);
        }
    }
}
