/*
 * Web Forms page that lists the method-level performance history recorded by PerformanceMeasure in
 * a grid you can sort and page through. Refresh reads the history into PerformanceOperation rows,
 * and SortData orders them and binds the grid. The rows, the last sort column and the sort
 * direction are kept in ViewState, so paging, page-size and sort postbacks rebind from that saved
 * state without reading the history again. Selecting a row, or View all details, formats the
 * LinkedMethod trees into the text box. Every handler calls Refresh before SortData, because
 * SortData only reorders the list that Refresh has stored.
 */
namespace ZalsaRen.InterAction.API.WebServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Interface.Foundation.Common.PerformanceMeasure;

    public class PerformanceLogs : Page
    {
        /// <summary>
        /// On first load and after Clear, rows are sorted by Start descending, so the latest entry
        /// is listed first.
        /// </summary>
        private const string DefaultSortColumn = "Start";

        protected HtmlHead Head1;

        protected HtmlForm perfLogsForm;

        protected GridView gridView;

        protected DropDownList ddlItemsPerPage;

        protected LinkButton ViewAllDetailsLink;

        protected LinkButton RefreshLink;

        protected LinkButton ClearLink;

        protected TextBox txtPerformanceData;

        /// <summary>
        /// The getter returns the list instance held in ViewState, so Clear and Add on the result
        /// change the stored list directly.
        /// </summary>
        protected List<PerformanceOperation> PerformanceOperations
        {
            get
            {
                if (ViewState["APIPLItems"] != null)
                {
                    return (List<PerformanceOperation>)ViewState["APIPLItems"];
                }

                return null;
            }

            private set
            {
                ViewState["APIPLItems"] = value;
            }
        }

        /// <summary>
        /// Stays null until SortData has run once; in that case Refresh_Click leaves the rows in
        /// history order.
        /// </summary>
        protected string LastSortedColumn
        {
            get
            {
                if (ViewState["APIPLLastSortedColumn"] != null)
                {
                    return (string)ViewState["APIPLLastSortedColumn"];
                }

                return null;
            }

            private set
            {
                ViewState["APIPLLastSortedColumn"] = value;
            }
        }

        /// <summary>
        /// Reads as Ascending when nothing has been stored yet.
        /// </summary>
        protected SortDirection LastSortedColumnDirection
        {
            get
            {
                if (ViewState["APIPLLastSortedColumnDirection"] != null)
                {
                    return (SortDirection)ViewState["APIPLLastSortedColumnDirection"];
                }

                return SortDirection.Ascending;
            }

            private set
            {
                ViewState["APIPLLastSortedColumnDirection"] = value;
            }
        }

        /// <summary>
        /// Only the first GET builds the data; postbacks rely on the ViewState properties and leave
        /// the data unchanged.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.Refresh();

                this.SortData(DefaultSortColumn, SortDirection.Descending);
            }
        }

        /// <summary>
        /// Returns to the first page, because the old page index may be past the last page at the
        /// new size.
        /// </summary>
        protected void ddlItemsPerPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.gridView.PageSize = Convert.ToInt32(this.ddlItemsPerPage.SelectedItem.Value);
            this.gridView.PageIndex = 0;

            this.BindGridViewData();

            // DataBind rebuilds the header row, so the sort arrow must be added again after every
            // bind.
            this.SetSortColumnArrow();
        }

        protected void gridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gridView.PageIndex = e.NewPageIndex;
            this.BindGridViewData();

            this.SetSortColumnArrow();
        }

        /// <summary>
        /// Clicking the column that is already sorted ascending switches it to descending; any
        /// other click sorts ascending. For example, Name ascending becomes Name descending, a
        /// second click gives Name ascending, and clicking End gives End ascending.
        /// </summary>
        protected void gridView_Sorting(object sender, GridViewSortEventArgs e)
        {
            this.SortData(
                e.SortExpression,
                e.SortExpression == this.LastSortedColumn
                && this.LastSortedColumnDirection == SortDirection.Ascending
                    ? SortDirection.Descending
                    : SortDirection.Ascending);
        }

        protected void gridView_ItemClick(object sender, CommandEventArgs e)
        {
            this.txtPerformanceData.Text = string.Empty;

            // The command argument is the row's Id, counted from 1 in history order. It is
            // unchanged by sorting, so the lookup still finds the right row after the grid is
            // reordered.
            var lookupId = int.Parse(e.CommandArgument.ToString());
            var operation = this.PerformanceOperations.FirstOrDefault(x => x.Id == lookupId);

            if (operation == null)
            {
                return;
            }

            // Shows the formatted detail of the selected call; an Id that is not found leaves the
            // box empty.
            this.txtPerformanceData.Text = PerformanceMeasure.ToString(
                operation.Detail,
                new OutputTextFormatter());

            this.txtPerformanceData.Focus();
        }

        protected void viewAllDetails_Click(object sender, EventArgs e)
        {
            this.txtPerformanceData.Text = string.Empty;

            // Appends the detail of every row in the current sort order, not the order shown on
            // the current page.
            foreach (var operation in this.PerformanceOperations)
            {
                this.txtPerformanceData.Text += PerformanceMeasure.ToString(
                    operation.Detail,
                    new OutputTextFormatter());
            }

            this.txtPerformanceData.Focus();
        }

        protected void Refresh_Click(object sender, EventArgs e)
        {
            this.Refresh();

            // Reapplies the saved column and direction to the newly read rows. With no saved
            // column, SortData returns early.
            this.SortData(this.LastSortedColumn, this.LastSortedColumnDirection);
        }

        protected void Clear_Click(object sender, EventArgs e)
        {
            // Clears the recorded history through the static PerformanceMeasure API before the
            // page reloads and resets its sort.
            PerformanceMeasure.ClearAll();

            this.Refresh();

            this.SortData(DefaultSortColumn, SortDirection.Descending);
        }

        /// <summary>
        /// Clears the detail text, reloads the rows and keeps the chosen page size. The drop-down
        /// is filled only once, with 10 to 50 in steps of 10. On first load the selected value is
        /// empty, so 50 is picked and the page size becomes 50.
        /// </summary>
        private void Refresh()
        {
            this.txtPerformanceData.Text = string.Empty;

            this.RetrievePerformanceOperationData();

            var itemsPerPage = !string.IsNullOrWhiteSpace(this.ddlItemsPerPage.SelectedValue)
                ? this.ddlItemsPerPage.SelectedValue
                : "50";

            if (this.ddlItemsPerPage.Items.Count == 0)
            {
                for (var i = 10; i <= 50; i += 10)
                {
                    this.ddlItemsPerPage.Items.Add(new ListItem(i.ToString(), i.ToString()));
                }
            }

            if (this.ddlItemsPerPage.Items.FindByValue(itemsPerPage) != null)
            {
                this.ddlItemsPerPage.Items.FindByValue(itemsPerPage).Selected = true;
            }

            this.gridView.PageSize = Convert.ToInt32(this.ddlItemsPerPage.SelectedItem.Value);
            this.gridView.DataSource = null;

            this.BindGridViewData();
        }

        /// <summary>
        /// Reuses the stored list when there is one, so the ViewState entry keeps the same
        /// instance. Entries with a null Method are skipped and do not use up an Id.
        /// </summary>
        private void RetrievePerformanceOperationData()
        {
            if (this.PerformanceOperations == null)
            {
                this.PerformanceOperations = new List<PerformanceOperation>();
            }

            this.PerformanceOperations.Clear();

            IEnumerable<LinkedMethod> history = null;
            if (PerformanceMeasure.HistoryData != null)
            {
                history = PerformanceMeasure.HistoryData.History;
            }

            if (history != null)
            {
                var counter = 0;
                foreach (var item in history.Where(item => !(null == item.Method)))
                {
                    ++counter;

                    this.PerformanceOperations.Add(new PerformanceOperation
                    {
                        Id = counter,
                        Name = item.Method.Name,
                        Description = item.Method.Description,
                        Start = TimeZoneInfo.ConvertTimeFromUtc(item.Method.Enter, TimeZoneInfo.Local),
                        End = TimeZoneInfo.ConvertTimeFromUtc(item.Method.Leave, TimeZoneInfo.Local),
                        Elapsed = Math.Round((item.Method.Leave - item.Method.Enter).TotalMilliseconds * 0.001, 3),
                        TotalNodes = item.TotalNodes,
                        Detail = item
                    });
                }
            }
        }

        private void BindGridViewData()
        {
            this.gridView.DataSource = this.PerformanceOperations;
            this.gridView.DataBind();
        }

        /// <summary>
        /// Does nothing when there is no data or no column. The column must be a public property of
        /// PerformanceOperation, as the grid's sort expressions are, because GetProperty is read
        /// without a null check.
        /// </summary>
        private void SortData(string columnName, SortDirection sortDirection)
        {
            if (this.PerformanceOperations == null || string.IsNullOrWhiteSpace(columnName))
            {
                return;
            }

            IQueryable<PerformanceOperation> queryableData = this.PerformanceOperations.AsQueryable();

            var parameter = Expression.Parameter(typeof(PerformanceOperation), "parameter");
            var memberPropertyType = typeof(PerformanceOperation).GetProperty(columnName).PropertyType;
            var orderByProperty = Expression.PropertyOrField(parameter, columnName);
            var lambda = Expression.Lambda(orderByProperty, parameter);

            // Builds Queryable.OrderBy or OrderByDescending for the named property. For Elapsed
            // this is OrderBy<PerformanceOperation, double>(data, parameter => parameter.Elapsed).
            // The list is queried in memory, so the ordering is done when ToList runs.
            var resultExpression = Expression.Call(
                typeof(Queryable),
                sortDirection == SortDirection.Descending ? "OrderByDescending" : "OrderBy",
                new[] { typeof(PerformanceOperation), memberPropertyType },
                queryableData.Expression,
                Expression.Quote(lambda));

            IQueryable<PerformanceOperation> results = queryableData.Provider.CreateQuery<PerformanceOperation>(resultExpression);
            this.PerformanceOperations = results.ToList();

            this.BindGridViewData();

            // The sort is recorded only after binding, and the arrow code below reads these
            // values.
            this.LastSortedColumn = columnName;
            this.LastSortedColumnDirection = sortDirection;

            this.SetSortColumnArrow();
        }

        /// <summary>
        /// Adds the direction's arrow entity to the header link whose CommandArgument matches the
        /// last sorted column. It treats the first control of each header cell that has controls as
        /// a LinkButton. Because the arrow text is appended, it relies on a bind having just
        /// rebuilt the header.
        /// </summary>
        private void SetSortColumnArrow()
        {
            var sortFlag = this.LastSortedColumnDirection == SortDirection.Ascending ? "&#9650;" : "&#9660;";

            if (this.gridView.HeaderRow != null)
            {
                foreach (var sortLink in this.gridView.HeaderRow.Cells.Cast<TableCell>()
                    .Where(currCell => currCell.HasControls())
                    .Select(currCell => (LinkButton)currCell.Controls[0])
                    .Where(sortLink => sortLink.CommandArgument == this.LastSortedColumn))
                {
                    sortLink.Text = sortLink.Text + string.Format(" {0}", sortFlag);
                }
            }

            // Removes the underline from every header sort link.
            if (this.gridView.HeaderRow != null)
            {
                foreach (var headerLinkCell in this.gridView.HeaderRow.Cells.Cast<TableCell>()
                    .Where(cell => cell.Controls.Count > 0)
                    .Select(cell => (LinkButton)cell.Controls[0]))
                {
                    headerLinkCell.Attributes.Add("style", "text-decoration:none;");
                }
            }
        }

        /// <summary>
        /// Marked serializable so the rows can be stored in ViewState. SortData looks up the
        /// property names below by the grid's sort expression.
        /// </summary>
        [global::System.Serializable]
        protected class PerformanceOperation
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public double Elapsed { get; set; }
            public int TotalNodes { get; set; }
            public LinkedMethod Detail { get; set; }
        }
    }
}
