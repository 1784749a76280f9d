/*
 * Web Forms page that shows the aggregated statistics from the PerformanceStatistics store in a
 * grid you can sort and page through. The loaded list, the last sort column and the sort direction
 * are kept in ViewState, so paging, page-size and sort postbacks rebind without reading the store
 * again. Refresh loads the data and SortData orders and binds it, so the handlers always call
 * Refresh first. Clear empties the store and then reloads the page with its default sort.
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

    public class PerformanceStatistics : Page
    {
        /// <summary>
        /// The first load and Clear both sort by Layer ascending.
        /// </summary>
        private const string DefaultSortColumn = "Layer";

        protected HtmlForm perfStatisticsForm;

        protected GridView gridView;

        protected DropDownList ddlItemsPerPage;

        protected LinkButton RefreshLink;

        protected LinkButton ClearLink;

        /// <summary>
        /// Null until the first Refresh, and SortData skips sorting while it is null.
        /// </summary>
        protected List<PerformanceStatistic> StatisticsData
        {
            get
            {
                if (ViewState["APIPSItems"] != null)
                {
                    return (List<PerformanceStatistic>)ViewState["APIPSItems"];
                }

                return null;
            }

            private set
            {
                ViewState["APIPSItems"] = value;
            }
        }

        protected string LastSortedColumn
        {
            get
            {
                if (ViewState["APIPSLastSortedColumn"] != null)
                {
                    return (string)ViewState["APIPSLastSortedColumn"];
                }

                return null;
            }

            private set
            {
                ViewState["APIPSLastSortedColumn"] = value;
            }
        }

        /// <summary>
        /// Reads as Ascending when nothing has been stored yet.
        /// </summary>
        protected SortDirection LastSortedColumnDirection
        {
            get
            {
                if (ViewState["APIPSLastSortedColumnDirection"] != null)
                {
                    return (SortDirection)ViewState["APIPSLastSortedColumnDirection"];
                }

                return SortDirection.Ascending;
            }

            private set
            {
                ViewState["APIPSLastSortedColumnDirection"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Data is built only on the first GET; postbacks keep the grid's ViewState.
            if (!this.IsPostBack)
            {
                this.Refresh();

                this.SortData(DefaultSortColumn, SortDirection.Ascending);
            }
        }

        /// <summary>
        /// Returns to the first page because the current index may go past the last page at the new
        /// size, then rebinds and adds the arrow again.
        /// </summary>
        protected void ddlItemsPerPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.gridView.PageSize = Convert.ToInt32(this.ddlItemsPerPage.SelectedItem.Value);
            this.gridView.PageIndex = 0;

            this.BindGridViewData();

            this.SetSortColumnArrow();
        }

        protected void gridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gridView.PageIndex = e.NewPageIndex;
            this.BindGridViewData();

            this.SetSortColumnArrow();
        }

        /// <summary>
        /// Clicking the column that is already ascending switches it to descending; any other
        /// column starts ascending. For example, Layer ascending becomes Layer descending.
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

        protected void Refresh_Click(object sender, EventArgs e)
        {
            this.Refresh();

            // Reapplies the saved sort to the newly loaded data; with no saved column the store's
            // order is kept.
            this.SortData(this.LastSortedColumn, this.LastSortedColumnDirection);
        }

        protected void Clear_Click(object sender, EventArgs e)
        {
            // Fully qualified because inside this class the name PerformanceStatistics would
            // resolve to the page itself, not to the library type.
            global::Interface.Foundation.Common.PerformanceMeasure.PerformanceStatistics.ClearAll();

            this.Refresh();

            this.SortData(DefaultSortColumn, SortDirection.Ascending);
        }

        /// <summary>
        /// Stores the store's list as it is returned. SortData later replaces it with a new list
        /// from ToList, so sorting never reorders the store's own list.
        /// </summary>
        private void Refresh()
        {
            this.StatisticsData = global::Interface.Foundation.Common.PerformanceMeasure.PerformanceStatistics.StatisticsData;

            var itemsPerPage = !string.IsNullOrWhiteSpace(this.ddlItemsPerPage.SelectedValue)
                ? this.ddlItemsPerPage.SelectedValue
                : "100";

            // Filled once, with 10 to 100 in steps of 10. On first load the selection is empty, so
            // 100 is chosen and the page size becomes 100.
            if (this.ddlItemsPerPage.Items.Count == 0)
            {
                for (var i = 10; i <= 100; i += 10)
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

        private void BindGridViewData()
        {
            this.gridView.DataSource = this.StatisticsData;
            this.gridView.DataBind();
        }

        /// <summary>
        /// The column must match a public property of PerformanceStatistic, because GetProperty is
        /// read without a null check.
        /// </summary>
        private void SortData(string columnName, SortDirection sortDirection)
        {
            if (this.StatisticsData == null || string.IsNullOrWhiteSpace(columnName))
            {
                return;
            }

            IQueryable<PerformanceStatistic> queryableData = this.StatisticsData.AsQueryable();

            var parameter = Expression.Parameter(typeof(PerformanceStatistic), "parameter");
            var memberPropertyType = typeof(PerformanceStatistic).GetProperty(columnName).PropertyType;
            var orderByProperty = Expression.PropertyOrField(parameter, columnName);
            var lambda = Expression.Lambda(orderByProperty, parameter);

            // Builds Queryable.OrderBy or OrderByDescending over the in-memory list, keyed by the
            // named property, and ToList then produces the sorted copy that is stored.
            var resultExpression = Expression.Call(
                typeof(Queryable),
                sortDirection == SortDirection.Descending ? "OrderByDescending" : "OrderBy",
                new[] { typeof(PerformanceStatistic), memberPropertyType },
                queryableData.Expression,
                Expression.Quote(lambda));

            IQueryable<PerformanceStatistic> results = queryableData.Provider.CreateQuery<PerformanceStatistic>(resultExpression);
            this.StatisticsData = results.ToList();

            this.BindGridViewData();

            this.LastSortedColumn = columnName;
            this.LastSortedColumnDirection = sortDirection;

            this.SetSortColumnArrow();
        }

        /// <summary>
        /// Appends the direction arrow to the matching header link. It relies on a bind having just
        /// rebuilt the header, otherwise the arrows would pile up.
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

            // Removes the underline from every header sort link; the first control in each cell is
            // treated as a LinkButton.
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
    }
}
