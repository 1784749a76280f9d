/*
 * Plain data holder for a dialog's result: served documents, server, city, region, sworn date and
 * the selected parties, all settable, with no validation.
 */
using SoldeTo.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SoldeTo.Windows.Inform {
    public class AOSDialogResult {
        public string DocumentsServed {
            get; set;
        }
        public string ServedBy {
            get; set;
        }
        public string City {
            get; set;
        }
        public string Region {
            get; set;
        }
        public DateTime SwornDate {
            get; set;
        }
        /// <summary>
        /// Stays null until assigned, because no list is created by default.
        /// </summary>
        public List<Party> SelectedParties {
            get; set;
        }
    }
}
