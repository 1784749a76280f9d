using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions
{
    /// <summary>
    /// Class used to specify the return options of any <see cref="AppointmentManager"/> 
    /// "find" operation.
    /// All api call objects can be converted into respective zeus return options 
    /// via BuildTransportReturnFields().
    /// </summary>
    public class AppointmentReturnOptions : ReturnOptions<AppointmentSortFields, AppointmentReturnOptionsData>
    {
        #region public Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentReturnOptions"/> class.
        /// </summary>
        public AppointmentReturnOptions()
            : base()
        {
            // Notes are returned unless the caller turns this off; the other include flags start
            // false.
            IncludeNotes = true;
        }

        #endregion public Constructor/Destructor

        #region public properties

        /// <summary>
        /// Gets or sets a value indicating whether to include notes in the retrieval of 
        /// appointments.
        /// </summary>
        public bool IncludeNotes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to send back the originator contact.
        /// </summary>
        public bool IncludeOriginatorContact { get; set; }

        /// <summary>
        /// Gets or sets specific return options for the OriginatorContact.
        /// </summary>
        public ContactLimitedReturnOptions OriginatorContactReturnOptions { get; set; }

        #endregion public properties

        #region internal methods

        /// <summary>
        /// Query results and the total count are always requested, so the total count can feed
        /// paging from every find call.
        /// </summary>
        internal override AppointmentReturnOptionsData BuildTransportReturnFields()
        {
            AppointmentReturnOptionsData transportReturnFields = new AppointmentReturnOptionsData();
            transportReturnFields.IncludeQueryResults = true;
            transportReturnFields.IncludeTotalCount = true;
            transportReturnFields.SortContext = BuildSortingInfo();
            transportReturnFields.IncludeNotes = this.IncludeNotes;
            transportReturnFields.IncludeNotes = IncludeNotes;
            transportReturnFields.IncludeOriginatorContact = this.IncludeOriginatorContact;
            // When no originator options are set, the transport field stays unset and the server
            // decides what the originator contact carries.
            if (this.OriginatorContactReturnOptions != null)
            {
                transportReturnFields.OriginatorContactReturnOptions = 
                    this.OriginatorContactReturnOptions.BuildTransportReturnFields();
            }

            return transportReturnFields;
        }

        #endregion internal methods
    }
}
