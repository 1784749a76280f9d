using System;
using System.Text;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Logging;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;


namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// An object that determines the paging behavior.
    /// </summary>
    public class PageContext
    {
        #region private members

        private int m_pageSize;
        private int m_currentPage;
        private PagingMode m_pagingMode;
        private bool m_hasNextPage;

        /// <summary>
        /// Stores the cached value for the DefaultPageSize
        /// </summary>
        private static int m_defaultPageSize;

        /// <summary>
        /// Stores the cached value for the MaximumPageSize
        /// </summary>
        private static int m_maximumPageSize;

        #endregion private members

        #region public constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PageContext"/> class given the paging behavior.
        /// </summary>
        /// <param name="pagingMode">The paging behaviors.</param>
        public PageContext(PagingMode pagingMode)
        {
            // Must come first, because it clears the cached sizes so the page size read next is
            // fetched again from the connection.
            SetCommonMembers(pagingMode);

            // Without paging, one page is as large as the API allows, so every result fits on page
            // one.
            if (pagingMode == PagingMode.NoPaging)
                this.PageSize = MaximumPageSize;
            else
                this.PageSize = DefaultPageSize;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageContext"/> class given the paging behavior and page size.
        /// </summary>
        /// <param name="pagingMode">The paging behaviors.</param>
        /// <param name="pageSize">The page size of the page containning the results.</param>
        public PageContext(PagingMode pagingMode, int pageSize)
        {
            SetCommonMembers(pagingMode);

            // With NoPaging only the maximum size is accepted; any other size throws instead of
            // being silently replaced.
            if (pagingMode == PagingMode.NoPaging)
            {
                if (pageSize != MaximumPageSize)
                {
                    throw new DotNetAPIException(ErrorCode.DotNetPagingModeSetToNoPagingAndPageSizeSpecified);
                }

                this.PageSize = MaximumPageSize;
            }
            else
            {
                this.PageSize = pageSize;
            }
        }

        #endregion public constructor

        #region public properties
        /// <summary>
        /// This property will represent the number of results in the zeus response.  It doesn't necessarilly equal the current page size.
        /// </summary>
        internal int ApparentPageSize { get; set; }

        /// <summary>
        /// Gets a value indicating whether there is a next page.
        /// </summary>
        public bool HasNextPage
        {
            get
            {
                return m_hasNextPage;
            }
            internal set
            {
                // A maximum-size page that still has a next page would break NoPaging, which
                // assumes everything fits on one page, so that case throws.
                if ((this.m_pageSize == MaximumPageSize) && value)
                {
                    if (m_pagingMode == PagingMode.NoPaging)
                    {
                        throw new DotNetAPIException(ErrorCode.DotNetMaxPageHasNextPageError);
                    }
                }
                m_hasNextPage = value;
            }
        }

        /// <summary>
        /// Gets the default page size, which is a governor set by the API.
        /// </summary>
        public static int DefaultPageSize
        {
            get
            {
                // Zero means not yet loaded; the value is read from the connection on first use
                // and then reused by every instance.
                if (m_defaultPageSize == 0)
                {
                    m_defaultPageSize = PageContext.GetPageSize(false);
                }

                return m_defaultPageSize;
            }
        }

        /// <summary>
        /// Gets the maximum page size, which is a governor set by the API.
        /// </summary>
        public static int MaximumPageSize
        {
            get
            {
                // Same lazy load as the default size, keyed on zero, and shared by every instance.
                if (m_maximumPageSize == 0)
                {
                    m_maximumPageSize = PageContext.GetPageSize(true);
                }

                return m_maximumPageSize;
            }
        }

        /// <summary>
        /// Sets all values to default values used between both constructors.
        /// </summary>
        private void SetCommonMembers(PagingMode mode)
        {
            // These are static, so creating any PageContext resets the cache for all instances and
            // forces a fresh read of the connection limits.
            m_defaultPageSize = 0;
            m_maximumPageSize = 0;
            m_pagingMode = mode;
            // Pages are counted from 1.
            CurrentPage = 1;
        }

        /// <summary>
        /// Determines which page size to set.
        /// </summary>
        /// <param name="isMaxPageSize">Indicates whether to set the page size to the max page size.</param>
        /// <returns>Returns the page size.</returns>
        private static int GetPageSize(bool isMaxPageSize)
        {
            if (isMaxPageSize)
            {
                return Connection.APIMaximumPageSize;
            }
            else
            {
                return Connection.APIDefaultPageSize;
            }
        }

        /// <summary>
        /// Gets or sets the current page on which the page context is set.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return m_currentPage;
            }

            set
            {
                // Page numbers are counted from 1, so zero and negative values are rejected.
                if (value < 1)
                {
                    throw new ArgumentException("CurrentPage must be greater than zero.");
                }

                m_currentPage = value;
            }
        }

        /// <summary>
        /// Gets the total number of pages. This property's getter value is 
        /// not set until after a "find" api call has been made.
        /// </summary>
        public int PageCount
        {
            get
            {
                // Uses the server's result count when the page size is zero, and never less than
                // 1, to avoid dividing by zero.
                int pageSize = Math.Max(this.m_pageSize > 0 ? this.m_pageSize : this.ApparentPageSize, 1);
                // Rounds up: 25 results at 10 per page gives (25+9)/10 = 3 pages. Zero results
                // still report one page.
                return Math.Max((this.TotalResultCount + pageSize - 1) / pageSize, 1);
            }
        }

        /// <summary>
        /// Gets or sets the number of results in a page.
        /// </summary>
        public int PageSize
        {
            get
            {
                return m_pageSize;
            }

            set
            {
                // Zero is allowed; PageCount then falls back to ApparentPageSize.
                if (value < 0)
                {
                    throw new ArgumentException("PageSize cannot be negative");
                }
                m_pageSize = value;
            }
        }
        /// <summary>
        /// Gets the total number of found query results.
        /// This property is set after a successful query call. 
        /// </summary>
        public int TotalResultCount { get; internal set; }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Converts the client's pageContext object into a zeus request data object.
        /// </summary>
        /// <returns>A zeus pageContextData object.</returns>
        public ZalsaRen.InterAction.API.Transport.Requests.PageContextData BuildTransportPageContext()
        {
            ZalsaRen.InterAction.API.Transport.Requests.PageContextData transportPageContext = new ZalsaRen.InterAction.API.Transport.Requests.PageContextData();

            transportPageContext.PageNumber = CurrentPage;
            transportPageContext.PageSize = PageSize;

            return transportPageContext;
        }

        #endregion public methods

        #region internal methods
        /// <summary>
        /// Populates the client's pageContext object from a zeus response.
        /// </summary>
        /// <param name="serverPageContext">A zeus response object.</param>
        internal void PopulateFromTransportPageContext(PageContextData serverPageContext)
        {
            // Takes on the page number and size the server really used, which may differ from the
            // request.
            CurrentPage = serverPageContext.PageNumber;
            PageSize = serverPageContext.PageSize;
        }
        #endregion internal methods

       
        /// <summary>
        /// Gets the pagecontext parameters as a string.
        /// </summary>
        /// <returns>Pagecontext data as a string</returns>
        public override string ToString()
        {
            StringBuilder outputString = new StringBuilder();

            StringBuilderTools.Append(outputString, CurrentPage, "CurrentPage", BracketIndicator.Curly);
            StringBuilderTools.Append(outputString, PageSize, "PageSize", BracketIndicator.Curly);
            // Shows the shared default size, which may trigger a first read of the connection
            // limit.
            StringBuilderTools.Append(outputString, PageContext.DefaultPageSize, "DefaultPageSize", BracketIndicator.Curly);
            StringBuilderTools.Append(outputString, m_pagingMode, "PagingMode", BracketIndicator.Curly);

            return outputString.ToString();
        }
    }
}
