/*
 * Drives the find panel: a header, an Any/All criteria drop-down and a stack of find rows that
 * together describe an AdvancedFindQueryDO. User changes (row edits, adding or removing rows,
 * criteria or library picks) funnel into FireQueryChangedEvent, which snapshots the controls with
 * GetQueryCriteria and raises QueryTermsChanged unless suspendChangeEvent is set. Two queries are
 * kept, the advanced find draft and the current smart search, and the FindMode setter swaps which
 * one the controls show. Init must run once after construction to fill the drop-down, hook the
 * header events and create the first row.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;

using Suitcase.DataObjects;

namespace Suitcase.MainView.Find
{
    public partial class FindPanel : UserControl
    {
        /// <summary>
        /// Events start with an empty delegate so they can be raised without a null check.
        /// </summary>
        public delegate void QueryTermsChangedEvent(AdvancedFindQueryDO query);
        public event QueryTermsChangedEvent QueryTermsChanged = delegate { };
        public delegate void CloseButtonClickedEvent();
        public event CloseButtonClickedEvent CloseButtonClicked = delegate { };

        const int kMinPanelHeight = 105;
        const int kFindRowMinWidth = 300;
        const int kFindRowMaxWidth = 700;

        /// <summary>
        /// When true, FireQueryChangedEvent does nothing; it is set around batch updates so
        /// restoring a query raises one event or none instead of one per control change. It is a
        /// single bool, not a count, so an inner method clearing it also ends an outer caller's
        /// suspension.
        /// </summary>
        bool suspendChangeEvent = false;

        /// <summary>
        /// findQuery holds the advanced find draft, kept current by FireQueryChangedEvent;
        /// smartSearch is the last query passed to SetSmartSearch. The FindMode setter loads one or
        /// the other into the controls.
        /// </summary>
        FindMode findMode;
        AdvancedFindQueryDO smartSearch;
        AdvancedFindQueryDO findQuery;

        IList<FindRow> findRows = new List<FindRow>();

        public FindPanel()
        {
            InitializeComponent();
        }

        public void SetSmartSearchName(String name)
        {
            findPanelHeader.SetSmartSearchName(name);
        }

        public void Init()
        {
            findPanelHeader.Init();

            // Init criteria drop list items
            criteriaDropList.Items.Add(new DropListItem(SuitcaseResources.Find_Any, "Any"));
            criteriaDropList.Items.Add(new DropListItem(SuitcaseResources.Find_All, "All"));
            // Selecting index 0 raises SelectedIndexChanged, so a query with no terms is built and
            // raised before any row exists.
            criteriaDropList.SelectedIndex = 0;

            // Init events
            findPanelHeader.LibrarySelectionChanged += FindPanelHeader_OnLibrarySelectionChangedEvent;
            findPanelHeader.SaveButtonClicked += FindPanelHeader_OnSaveButtonClicked;
            findPanelHeader.CloseButtonClicked += FindPanelHeader_CloseButtonClicked;

            // Create constant min number of rows
            AddRow();
            // AddRow has already fired a query change; ResetLayout then sizes the panel and sets
            // the row buttons.
            ResetLayout();

            // Init find query
            findQuery = GetQueryCriteria();
        }

        /// <summary>
        /// Applies the given query only while the panel is shown and no advanced find draft is
        /// stored; once findQuery is set, later calls change nothing.
        /// </summary>
        public void SetFindQuery(AdvancedFindQueryDO query, bool showingFind)
        {
            // User has not yet interacted with the find panel, so init with the default query.
            if (showingFind && findQuery == null)
            {
                // UpdateWithQuery suspends events, so no draft is saved by it and findQuery is
                // assigned explicitly on the next line.
                UpdateWithQuery(query);
                findQuery = query;
            }
        }

        /// <summary>
        /// The stored smart search is always replaced, but the controls refresh only outside
        /// advanced find and only when the identity changes: with a stored ID of 4, a query with ID
        /// 7, or a null on either side, refreshes the rows, while another object with ID 4 does
        /// not. In advanced find mode the query waits until the FindMode setter shows it.
        /// </summary>
        public void SetSmartSearch(AdvancedFindQueryDO query)
        {
            // If the new smart search is different, update with query
            bool isNew = ((findMode != FindMode.AdvancedFind) 
                && (query == null || smartSearch == null || (query.SmartSearchID != smartSearch.SmartSearchID)));

            smartSearch = query;

            if (isNew)
            {
                UpdateWithQuery(query);
            }
        }

        public FindMode FindMode
        {
            get { return findMode; }
            // Loads the new mode's stored query with events suspended, so the criteria and row
            // changes don't each raise QueryTermsChanged; a null stored query leaves the controls
            // as they are.
            set
            {
                // Choose stored query
                AdvancedFindQueryDO query = (value == FindMode.AdvancedFind) ? findQuery : smartSearch;

                suspendChangeEvent = true;
                findMode = value;
                // Reset rebuilds the header's library list for the new mode; any
                // LibrarySelectionChanged it raises is swallowed by the suspension here.
                findPanelHeader.Reset(value);

                if(query != null)
                {
                    SetCriteria(query.Criteria);                
                    SetQueryTerms(query.QueryTerms);
                }

                suspendChangeEvent = false;

                // Advanced find announces the restored draft once; smart search modes instead
                // clear the advanced find query held by UICoreManager.
                if(value == FindMode.AdvancedFind)
                {
                    FireQueryChangedEvent();
                }
                else
                {
                    UICoreManager.Instance.SetAdvancedFindQuery(null);
                }

                ResetLayout();
            }
        }

        /// <summary>
        /// Advanced find is always editable; a smart search is editable only when a first selected
        /// smart search exists and its CanRename is true. Both this panel and the header use it to
        /// enable their inputs.
        /// </summary>
        public static Boolean GetIsSearchEditable(FindMode mode)
        {
            bool editSearchIn = false;

            if(mode == FindMode.AdvancedFind)
            {
                editSearchIn = true;
            }
            else
            {
                BaseDO selectedQuery = SelectionManager.Instance.SelectedSmartSearches.FirstOrDefault();
                editSearchIn = (selectedQuery != null) && selectedQuery.CanRename;
            }

            return editSearchIn;

        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Clear query when panel is collapsed
            if(!this.Visible && findMode == FindMode.AdvancedFind)
            {
                UICoreManager.Instance.SetAdvancedFindQuery(null);
            }
        }

        /// <summary>
        /// A null query leaves rows and criteria untouched and only recomputes layout.
        /// </summary>
        void UpdateWithQuery(AdvancedFindQueryDO query)
        {
            if (query != null)
            {
                suspendChangeEvent = true;

                SetCriteria(query.Criteria);
                SetQueryTerms(query.QueryTerms);

                suspendChangeEvent = false;
            }
            else
            {
                // Reset the layout
                ResetLayout();
            }
        }

        /// <summary>
        /// Selects the drop-down entry whose Value equals criteria, such as "All"; an unknown value
        /// or empty string leaves the selection as it is. Skipping an already matching value avoids
        /// a redundant SelectedIndexChanged.
        /// </summary>
        void SetCriteria(string criteria)
        {
            if (this.GetCriteriaValue() != criteria)
            {
                foreach (object item in this.criteriaDropList.Items)
                {
                    DropListItem dropListItem = item as DropListItem;
                    if (dropListItem != null && dropListItem.Value == criteria)
                    {
                        this.criteriaDropList.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds rows only when the terms differ from what the rows show, comparing the count
        /// first and then Target, Operator and Value pairwise; a null list changes nothing.
        /// Example: two rows and three terms adds one row at the end, then writes all three terms
        /// into the rows in order.
        /// </summary>
        void SetQueryTerms(IList<AdvancedFindQueryDO.QueryTerm> terms)
        {
            // Determine whether query rows need to be adjusted
            bool queriesChanged = false;
            if (terms != null)
            {
                if (terms.Count != findRows.Count)
                {
                    queriesChanged = true;
                }
                else                
                {
                    for( int i = 0; i < terms.Count; i++)
                    {
                        if(terms[i].Target != findRows[i].GetQueryTarget() 
                            || terms[i].Operator != findRows[i].GetQueryOperator()
                            || terms[i].Value != findRows[i].GetQueryValue())
                        {
                            queriesChanged = true;
                            break;
                        }
                    }
                }
            }

            if(queriesChanged)
            {                
                // Suspend query change event notification to prevent multiple queries being initiated
                suspendChangeEvent = true;
                this.SuspendLayout();

                // Surplus rows come off the end, so the first rows are reused in place.
                while (findRows.Count > terms.Count)
                {
                    RemoveRow(findRows.Last());
                }

                while (findRows.Count < terms.Count)
                {   
                    AddRow();
                }

                for (int i = 0; i < findRows.Count; i++)
                {   
                    findRows[i].SetQueryTerm(terms[i]);
                }

                ResetLayout();
                                               
                this.ResumeLayout();
                suspendChangeEvent = false;
            }
        }

        /// <summary>
        /// Adds a row only while there are fewer find rows than the table has rows, so RowCount
        /// caps the number of terms; the query change event fires either way.
        /// </summary>
        void AddRow()
        {
            this.SuspendLayout();

            if (findRows.Count < findRowsTableLayout.RowCount)
            {
                FindRow row = new FindRow();

                row.OnAddButtonClicked += Row_OnAddButtonClicked;
                row.OnRemoveButtonClicked += Row_OnRemoveButtonClicked;
                row.OnCriteriaValueChanged += Row_OnCriteriaValueChanged;
                
                // A height of 0 leaves the row's height free; only its width is capped.
                row.MaximumSize = new System.Drawing.Size(kFindRowMaxWidth, 0);
                row.Dock = DockStyle.Fill;

                findRowsTableLayout.Controls.Add(row);
                findRows.Add(row);
            }

            this.ResumeLayout();
            FireQueryChangedEvent();
        }

        /// <summary>
        /// Detaches the handlers AddRow attached, then removes the row from both the table and
        /// findRows; the two must stay in step because layout and query terms read findRows.
        /// </summary>
        void RemoveRow(FindRow row)
        {
            this.SuspendLayout();

            // Unregister events 
            row.OnAddButtonClicked -= Row_OnAddButtonClicked;
            row.OnRemoveButtonClicked -= Row_OnRemoveButtonClicked;
            row.OnCriteriaValueChanged -= Row_OnCriteriaValueChanged;

            findRowsTableLayout.Controls.Remove(row);
            findRows.Remove(row);

            this.ResumeLayout();
            FireQueryChangedEvent();
        }

        /// <summary>
        /// Layout is recomputed after the change so the height and the add and remove buttons match
        /// the new row count.
        /// </summary>
        void Row_OnRemoveButtonClicked(FindRow row)
        {
            RemoveRow(row);
            ResetLayout();
        }

        void Row_OnAddButtonClicked()
        {
            AddRow();
            ResetLayout();
        }

        /// <summary>
        /// Order matters: the height depends on the row count and row heights, and button state
        /// depends on which row is last.
        /// </summary>
        void ResetLayout()
        {
            this.SuspendLayout();
            ResetFindRowLayout();
            SetPanelHeight();
            UpdateInputControls();        
                  
            this.ResumeLayout();
        }

        /// <summary>
        /// Pins the panel height by making the minimum and maximum sizes equal; a width of 0 leaves
        /// the width free. With smart search criteria hidden, only the header counts. Example:
        /// header 30, criteria 25 and three rows of 28 give 30 + 25 + 84 + 10 = 149. With no rows
        /// the size is left unchanged.
        /// </summary>
        void SetPanelHeight()
        {
            FindRow firstRow = findRows.FirstOrDefault();
            if (firstRow != null)
            {
                int height = findPanelHeader.Height;

                if (findMode != FindMode.SmartSearchCriteriaHidden)
                {
                    const int kMargin = 10;
                    height += criteriaTableLayout.Height + firstRow.Height * findRows.Count + kMargin;
                }

                this.MinimumSize = new System.Drawing.Size(0, height);
                this.MaximumSize = new System.Drawing.Size(0, height);
            }
        }

        /// <summary>
        /// Add shows only on the last row and only while another row fits in the table; remove
        /// shows only with two or more rows, so the user can't remove the last one. Example: a
        /// table of 5 rows holding 5 find rows shows no add button. Non-editable searches disable
        /// every input.
        /// </summary>
        void UpdateInputControls()
        {
            bool editableQuery = FindPanel.GetIsSearchEditable(findMode);
            criteriaDropList.Enabled = editableQuery;

            foreach(FindRow row in findRows)
            {
                bool showAddButton = (findRows.Last() == row) && findRows.Count < findRowsTableLayout.RowCount;
                row.Enabled = editableQuery;
                row.ShowAddButton = showAddButton && editableQuery;
                row.ShowRemoveButton = (findRows.Count > 1) && editableQuery;                
            }
        }

        void ResetFindRowLayout()
        {
            int rowNumber = 0;
            foreach (FindRow row in findRows)
            {
                if (findRowsTableLayout.RowCount < rowNumber)
                {
                    findRowsTableLayout.SetRow(row, rowNumber++);
                    
                }
            }
        }

        void Row_OnCriteriaValueChanged()
        {
            FireQueryChangedEvent();
        }

        private void criteriaDropList_SelectedIndexChanged(object sender, EventArgs e)
        {
            FireQueryChangedEvent();
        }

        /// <summary>
        /// Snapshots the current controls into a new query; the library scope comes from the
        /// header, and SmartSearchID is 0 when no smart search is stored.
        /// </summary>
        AdvancedFindQueryDO GetQueryCriteria()
        {
         
            AdvancedFindQueryDO query = new AdvancedFindQueryDO
            {
                Criteria = GetCriteriaValue(),
                RestrictToSelection = this.GetRestrictToSelection(),
                LibraryIDs = this.GetLibraryIDs(),
                QueryTerms = this.GetQueryTerms(),

                SmartSearchID = (smartSearch != null) ? smartSearch.SmartSearchID : 0
            };

            return query;
        }

        /// <summary>
        /// Only advanced find edits are saved to findQuery, so editing a displayed smart search
        /// never overwrites the advanced find draft; listeners get the snapshot in every mode.
        /// </summary>
        void FireQueryChangedEvent()
        {
            // Trigger the query changed events
            if (!suspendChangeEvent)
            {
                var queryCriteria = GetQueryCriteria();

                // Save off the latest changes to query
                if (findMode == FindMode.AdvancedFind)
                {
                    findQuery = queryCriteria;
                }
                QueryTermsChanged(queryCriteria);
            }
        }

        /// <summary>
        /// Returns the selected item's Value, or an empty string when nothing is selected.
        /// </summary>
        String GetCriteriaValue()
        {
            DropListItem item = criteriaDropList.SelectedItem as DropListItem;
            String value = String.Empty;

            if (item != null)
            {
                value = item.Value;
            }
            return value;
        }

        Boolean GetRestrictToSelection()
        {
            return findPanelHeader.RestrictToSelection;
        }

        IList<int> GetLibraryIDs()
        {
            return findPanelHeader.LibraryIDs;
        }

        /// <summary>
        /// Builds one term per row in display order from each row's target, operator and value.
        /// </summary>
        IList<AdvancedFindQueryDO.QueryTerm> GetQueryTerms()
        {
            List<AdvancedFindQueryDO.QueryTerm> terms = new List<AdvancedFindQueryDO.QueryTerm>();

            foreach (FindRow rowControl in findRows)
            {
                AdvancedFindQueryDO.QueryTerm term = new AdvancedFindQueryDO.QueryTerm();

                term.Target = rowControl.GetQueryTarget();
                term.Operator = rowControl.GetQueryOperator();
                term.Value = rowControl.GetQueryValue();

                terms.Add(term);
            }

            return terms;
        }

        void FindPanelHeader_OnLibrarySelectionChangedEvent()
        {
            FireQueryChangedEvent();
        }

        /// <summary>
        /// Saves what the controls currently show, not the stored findQuery, as a new smart search.
        /// </summary>
        void FindPanelHeader_OnSaveButtonClicked()
        {
            AdvancedFindQueryDO query = GetQueryCriteria();

            UICoreManager.Instance.CreateSmartSearch(query);
        }

        /// <summary>
        /// Events stay suspended throughout, so the mode toggle and refresh raise no query change
        /// of their own.
        /// </summary>
        void FindPanelHeader_CloseButtonClicked()
        {
            suspendChangeEvent = true;

            // When in smart search mode, toggle between hidden criteria and visible criteria
            if (findMode == FindMode.AdvancedFind)
            {
                // Advanced find closes outright and tells listeners the query is gone by raising
                // QueryTermsChanged with null directly, since FireQueryChangedEvent is suspended
                // here.
                CloseButtonClicked();
                QueryTermsChanged(null);
            }
            else
            {
                // Smart search modes toggle between hidden and visible criteria; the field is set
                // directly instead of through FindMode, so stored queries aren't reloaded and no
                // query is raised or cleared.
                FindMode newMode = findMode == FindMode.SmartSearchCriteriaHidden ? FindMode.SmartSearchCriteriaVisible : FindMode.SmartSearchCriteriaHidden;

                findMode = newMode;
                findPanelHeader.Reset(newMode);

                if (newMode == FindMode.SmartSearchCriteriaVisible)
                {
                    // Passing the stored smart search compares it with itself, so this changes the
                    // view only when none is stored, and then only through ResetLayout.
                    SetSmartSearch(smartSearch);
                }

                // Only the height is recomputed; hidden mode shrinks the panel to the header.
                SetPanelHeight();
            }

            suspendChangeEvent = false;
        }
    }
}
