/*
 * Finds the child entities of a parent entity whose searchable text matches a search string,
 * either as a wildcard pattern turned into a regular expression or by equality with the whole
 * value. Each Search overload trims the text and, when pattern matching applies, rewrites it once.
 * It then picks the candidate entities and asks GetSearchResult about each one. GetSearchResult
 * takes the property named by the rule manager's search rule for the entity's type and the active
 * view, falls back to Name, and passes that value to the matching CompareTexts overload. Errors
 * inside the search methods go to the exception manager and become "no match" or a partial result
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Resources;

namespace ToolFramework
{
    public class SearchUtil
    {
        /// <summary>
        /// Source of the per-type search rules that decide which property is compared; it is set
        /// once in the constructor.
        /// </summary>
        protected IRuleMgr ruleMgr;
        /// <summary>
        /// View name passed to every search-rule lookup, so the same entity type can be searched on
        /// different properties in different views.
        /// </summary>
        protected string activeView;
        /// <summary>
        /// With the defaults (case flag false, whole-word flag true), the first Search overload
        /// matches by case-insensitive equality of the whole value.
        /// </summary>
        protected bool allowCaseSenseSearch = false;
        /// <summary>
        /// Source label sent to the exception manager with each reported error.
        /// </summary>
        protected string fileName = "SearchUtil.cs";
        protected bool allowWholeWordSearch = true;
        protected System.Resources.ResourceManager resourceManager;
        protected IExceptionMgr exceptionMgr;

        public bool AllowWholeWord
        {
            get { return allowWholeWordSearch; }
            set { allowWholeWordSearch = value; }
        }

        /// <summary>
        /// Read by both CompareTexts overloads, so it also affects searches that pass a
        /// SearchOption.
        /// </summary>
        public bool AllowCaseSentive
        {
            get { return allowCaseSenseSearch; }
            set { allowCaseSenseSearch = value; }
        }

        public SearchUtil(IToolInfrastructure frameworkToolInfrastructure, ResourceManager resourceManager, string viewName)
        {
            // The constructor has no catch, so a null anywhere in this getter chain throws to the
            // caller instead of being reported.
            ruleMgr = frameworkToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
            exceptionMgr = frameworkToolInfrastructure.GetIExceptionMgr();
            this.resourceManager = resourceManager;
            activeView = viewName;
        }

        /// <summary>
        /// Returns the "Id" property of each match. An empty or null search text gives an empty
        /// list. The first argument of CompareTexts is the pattern and the second the entity's
        /// value.
        /// </summary>
        public IList<string> Search(String searchText, String searchByEntityType, Entity parentEntity)
        {
            IList<string> searchResult = new List<string>();
            try
            {
                if (!String.IsNullOrEmpty(searchText))
                {
                    // Trimming happens before both the anchor test and the equality test, so "
                    // abc " is compared as "abc".
                    searchText = searchText.Trim();
                    StringBuilder editedText = new StringBuilder(searchText);
                    if (!allowWholeWordSearch)
                    {
                        // A leading letter or digit anchors the pattern to the start of the value:
                        // "ab" becomes "^ab", which matches "abc" but not "cab". Text starting
                        // with "*" gets no anchor, so "*ab" becomes ".*ab" and matches anywhere.
                        // There is no end anchor, so "ab" also matches "abxyz".
                        if (Regex.IsMatch(searchText, @"^[A-Za-z0-9]"))
                        {
                            editedText.Insert(0, '^');
                        }
                        // "?" becomes ".?" (zero or one character) and "*" becomes ".*". For
                        // example, "a?c" becomes "^a.?c", which matches both "ac" and "abc". Other
                        // regex characters are left as they are, so an unbalanced "(" makes
                        // Regex.Match throw inside CompareTexts, and that counts as no match.
                        if (searchText.Contains("?") || searchText.Contains("*"))
                        {
                            if (searchText.Contains("?"))
                            {
                                editedText.Replace("?", ".?");
                            }
                            if (searchText.Contains("*"))
                            {
                                editedText.Replace("*", ".*");
                            }
                        }
                        searchText = editedText.ToString();
                    }
                    EntityCollection searchEntities = new EntityCollection();
                    // A type filter equal to "~" plus the localized "ALL" string searches every
                    // entity in the parent's EntityCollection; any other value asks the parent to
                    // fill searchEntities with its children of that type.
                    if (searchByEntityType == "~" + resourceManager.GetString("ALL"))
                    {
                        searchEntities = parentEntity.EntityCollection;
                    }
                    else
                    {
                        parentEntity.GetChildCollectionOfType(searchByEntityType, ref searchEntities);
                    }
                    foreach (Entity item in searchEntities)
                    {
                        if (GetSearchResult(item, searchText))
                        {
                            // Each matching entity adds its Id, so entities that share an Id
                            // appear more than once.
                            searchResult.Add(item.GetPropertyValue("Id"));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure part-way through the loop is reported as info, and the Ids collected
                // up to that point are still returned.
                exceptionMgr.HandleInfo(fileName, "Search", "Err: " + exception, enmExceptionType.info, "Help");
            }
            return searchResult;
        }

        /// <summary>
        /// Same as the other overload, but the caller's SearchOption replaces the AllowWholeWord
        /// setting and the entities themselves are returned: WildCard and CaseInsensitive match
        /// the text as a pattern, Exact and CaseSensetiveWholeWord the whole value (the latter
        /// with case). Otherwise case sensitivity comes from AllowCaseSentive.
        /// </summary>
        public IList<Entity> Search(String searchText, String searchByEntityType, Entity parentEntity, SearchOption searchOption)
        {
            IList<Entity> searchResult = new List<Entity>();
            try
            {
                if (!String.IsNullOrEmpty(searchText))
                {
                    searchText = searchText.Trim();
                    StringBuilder editedText = new StringBuilder(searchText);
                    // Only WildCard and CaseInsensitive get the anchor and the wildcard rewriting;
                    // Exact and CaseSensetiveWholeWord compare the trimmed text as typed, so "*"
                    // is an ordinary character there.
                    if (searchOption == SearchOption.WildCard || searchOption == SearchOption.CaseInsensitive)
                    {
                        if (Regex.IsMatch(searchText, @"^[A-Za-z0-9]"))
                        {
                            editedText.Insert(0, '^');
                        }
                        if (searchText.Contains("?") || searchText.Contains("*"))
                        {
                            if (searchText.Contains("?"))
                            {
                                editedText.Replace("?", ".?");
                            }
                            if (searchText.Contains("*"))
                            {
                                editedText.Replace("*", ".*");
                            }
                        }
                        searchText = editedText.ToString();
                    }
                    EntityCollection searchEntities = new EntityCollection();
                    if (searchByEntityType == "~" + resourceManager.GetString("ALL"))
                    {
                        searchEntities = parentEntity.EntityCollection;
                    }
                    else
                    {
                        parentEntity.GetChildCollectionOfType(searchByEntityType, ref searchEntities);
                    }
                    foreach (Entity item in searchEntities)
                    {
                        if (GetSearchResult(item, searchText, searchOption))
                        {
                            // Unlike the first overload, this one collects the entity itself
                            // rather than its Id.
                            searchResult.Add(item);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // As in the first overload, the entities gathered before a failure are still
                // returned.
                exceptionMgr.HandleInfo(fileName, "Search", "Err: " + exception, enmExceptionType.info, "Help");
            }
            return searchResult;
        }

        /// <summary>
        /// A rule with a non-empty property name decides which property is compared. Without one
        /// the Name property is used, and an entity with an empty Name and no such rule never
        /// matches.
        /// </summary>
        private bool GetSearchResult(Entity entityToBeSearched, String searchText)
        {
            bool found = false;
            String fileMethod = "SearchStatus";
            try
            {
                String entityName = entityToBeSearched.GetPropertyValue("Name");
                // The rule is looked up for each entity because entities of different types in the
                // same collection can have different rules.
                SearchRule searchRule = ruleMgr.GetSearchRule(entityToBeSearched.EntityTypeCode, activeView, enmWindowType.SearchWindow);
                if (searchRule != null && !String.IsNullOrEmpty(searchRule.m_strPropertyName))
                {
                    found = CompareTexts(searchText, entityToBeSearched.GetPropertyValue(searchRule.m_strPropertyName));
                }
                else if (!String.IsNullOrEmpty(entityName))
                {
                    found = CompareTexts(searchText, entityName);
                }
            }
            catch (Exception exception)
            {
                exceptionMgr.HandleInfo(this.fileName, fileMethod, "Err: " + exception, enmExceptionType.info, "Help");
            }
            return found;
        }

        /// <summary>
        /// The flags are read at call time, so changing AllowWholeWord or AllowCaseSentive between
        /// searches changes how the already-prepared pattern is compared.
        /// </summary>
        private bool CompareTexts(String searchPattern, String entityValue)
        {
            bool found = false;
            try
            {
                // The regex path only finds the pattern inside the value when Search rewrote it
                // with the same whole-word setting; in the equality path the text was never
                // rewritten.
                if (!allowWholeWordSearch)
                {
                    Match match = null;
                    if (!allowCaseSenseSearch)
                    {
                        // A null entity value makes Regex.Match throw, and the catch below turns
                        // that into false.
                        match = Regex.Match(entityValue, searchPattern, RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        match = Regex.Match(entityValue, searchPattern);
                    }
                    found = match.Success;
                }
                else
                {
                    if (!allowCaseSenseSearch)
                    {
                        // Equals with a null entity value returns false rather than throwing.
                        found = searchPattern.Equals(entityValue, StringComparison.CurrentCultureIgnoreCase);
                    }
                    else
                    {
                        found = searchPattern.Equals(entityValue, StringComparison.CurrentCulture);
                    }
                }
            }
            catch (Exception exception)
            {
                exceptionMgr.HandleInfo(this.fileName, "Compare", "Err: " + exception, enmExceptionType.info, "Help");
            }
            return found;
        }

        /// <summary>
        /// Selects the property exactly as the other GetSearchResult does; only the comparison
        /// takes searchOption into account.
        /// </summary>
        private bool GetSearchResult(Entity entityToBeSearched, String searchText, SearchOption searchOption)
        {
            bool found = false;
            String fileMethod = "SearchStatus";
            try
            {
                String entityName = entityToBeSearched.GetPropertyValue("Name");
                SearchRule searchRule = ruleMgr.GetSearchRule(entityToBeSearched.EntityTypeCode, activeView, enmWindowType.SearchWindow);
                if (searchRule != null && !String.IsNullOrEmpty(searchRule.m_strPropertyName))
                {
                    found = CompareTexts(searchText, entityToBeSearched.GetPropertyValue(searchRule.m_strPropertyName), searchOption);
                }
                else if (!String.IsNullOrEmpty(entityName))
                {
                    found = CompareTexts(searchText, entityName, searchOption);
                }
            }
            catch (Exception exception)
            {
                exceptionMgr.HandleInfo(this.fileName, fileMethod, "Err: " + exception, enmExceptionType.info, "Help");
            }
            return found;
        }

        private bool CompareTexts(String searchPattern, String entityValue, SearchOption searchOption)
        {
            bool found = false;
            try
            {
                // Both pattern options take case handling from AllowCaseSentive, so
                // CaseInsensitive compares with case when that flag is true.
                if (searchOption == SearchOption.WildCard || searchOption == SearchOption.CaseInsensitive)
                {
                    Match match = null;
                    if (!allowCaseSenseSearch)
                    {
                        match = Regex.Match(entityValue, searchPattern, RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        match = Regex.Match(entityValue, searchPattern);
                    }
                    found = match.Success;
                }
                else if (searchOption == SearchOption.Exact || searchOption == SearchOption.CaseSensetiveWholeWord)
                {
                    // CaseSensetiveWholeWord always compares with case, while Exact ignores case
                    // unless AllowCaseSentive is set. Any option other than these four leaves
                    // found false.
                    if (!allowCaseSenseSearch && searchOption == SearchOption.Exact)
                    {
                        found = searchPattern.Equals(entityValue, StringComparison.CurrentCultureIgnoreCase);
                    }
                    else
                    {
                        found = searchPattern.Equals(entityValue, StringComparison.CurrentCulture);
                    }
                }
            }
            catch (Exception exception)
            {
                // An invalid pattern or a null value ends up here, and the entity is reported as
                // not matching.
                exceptionMgr.HandleInfo(this.fileName, "Compare", "Err: " + exception, enmExceptionType.info, "Help");
            }
            return found;
        }
    }
}
