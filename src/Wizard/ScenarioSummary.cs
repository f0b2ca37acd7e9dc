/*
 * Loads one section's story summary CSV asynchronously and indexes its rows by chapter and
 * sub-chapter, keeping only rows whose class column matches the requested class. Loading starts in
 * the constructor, and IsValid turns true only once the load callback has filled the table. Until
 * then, GetData finds nothing and returns an empty Data. CreateKey is shared by loading and
 * lookup, so both sides build identical keys. Dispose releases the loaded asset group and empties
 * the table.
 */
using Cute;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
    public class ScenarioSummary
    {
        private const string FILE_NAME_PREFIX = "scenario_text_summary_";
        /// <summary>
        /// A null sectionClassId is mapped to this value, so only rows whose class column is 0 are
        /// kept.
        /// </summary>
        private static readonly int CLASS_NONE = 0;

        /// <summary>
        /// This is the asset group path passed to the load call, kept so Dispose can remove the
        /// same group.
        /// </summary>
        private string _loadedAsset;
        private Dictionary<string, Data> _dataTable = new Dictionary<string, Data>();

        public bool IsValid { get; private set; }

        public ScenarioSummary(int sectionId, int? sectionClassId)
        {
            IsValid = false;

            int processedClassId = sectionClassId ?? CLASS_NONE;

            var resourcesManager = Toolbox.ResourcesManager;
            string fileName = FILE_NAME_PREFIX + sectionId;
            // The callback below runs once the group load completes, possibly after the
            // constructor has returned.
            _loadedAsset = resourcesManager.GetAssetTypePath(fileName, ResourcesManager.AssetLoadPathType.StoryText);
            resourcesManager.StartCoroutine_LoadAssetGroupAsync(_loadedAsset, () =>
            {
                var textAsset = resourcesManager.LoadObject(resourcesManager.GetAssetTypePath(fileName, ResourcesManager.AssetLoadPathType.StoryText, true)) as TextAsset;
                var csv = Utility.ConvertCSV(textAsset.ToString(), true);
                foreach (var item in csv)
                {
                    // The columns are read in a fixed order: class, chapter, sub-chapter, title,
                    // past summary, before summary and after summary.
                    string[] itemString = (string[])((ArrayList)item).ToArray(typeof(string));
                    int index = 0;
                    var chapterClassId = int.Parse(itemString[index++]);
                    if (chapterClassId != processedClassId)
                    {
                        continue;
                    }
                    var chapterId = int.Parse(itemString[index++]);
                    var subChapterIdString = itemString[index++];
                    // An empty sub-chapter cell gives a null sub-chapter, which CreateKey turns
                    // into a chapter-only key.
                    var subChapterId = string.IsNullOrEmpty(subChapterIdString) ? (int?)null : int.Parse(subChapterIdString);
                    var key = CreateKey(chapterId, subChapterId);
                    var title = itemString[index++];
                    var pastSummary = itemString[index++];
                    var beforeSummary = itemString[index++];
                    var afterSummary = itemString[index++];
                    var data = new Data(title, pastSummary, beforeSummary, afterSummary);
                    // Add throws if two kept rows produce the same key, and IsValid then never
                    // becomes true.
                    _dataTable.Add(key, data);
                }
                IsValid = true;
            });
        }

        public void Dispose()
        {
            Toolbox.ResourcesManager.RemoveAsset(_loadedAsset);
            _loadedAsset = null;
            _dataTable.Clear();
        }

        /// <summary>
        /// This never returns null. A missing key, or a call made before loading finishes, gives a
        /// Data whose properties are all null.
        /// </summary>
        public Data GetData(int chapterId, int? subChapterId = null)
        {
            string key = CreateKey(chapterId, subChapterId);
            if (_dataTable.TryGetValue(key, out Data data))
            {
                return data;
            }
            return new Data();
        }

        /// <summary>
        /// For example, chapter 5 with sub-chapter 2 gives "5_2". Chapter 5 with a null sub-chapter
        /// or SUB_CHAPTER_ALL gives "5".
        /// </summary>
        private static string CreateKey(int chapterId, int? subChapterId)
        {
            if (!subChapterId.HasValue || subChapterId == StoryChapterData.SUB_CHAPTER_ALL)
            {
                return $"{chapterId}";
            }
            return $"{chapterId}_{subChapterId}";
        }

        public class Data
        {
            public string Title { get; }
            public string PastSummary { get; }
            public string BeforeSummary { get; }
            public string AfterSummary { get; }

            public Data()
            {
            }

            public Data(string title, string pastSummary, string beforeSummary, string afterSummary)
            {
                Title = title;
                PastSummary = pastSummary;
                BeforeSummary = beforeSummary;
                AfterSummary = afterSummary;
            }
        }
    }
}
