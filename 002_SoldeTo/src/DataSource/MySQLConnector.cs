/*
 * Reads matter data from a MySQL database, using a mapping object that supplies the SQL text and
 * column names. GetValues runs each mapping group's query for one matter and copies the returned
 * columns into a pane DTO and a custom-field dictionary. LoadMatters runs the matter-list query
 * and turns its rows into Matter objects. GetData builds select statements with up to four joins
 * and fills a DataTable; after StartCaching, it answers join-free requests from an in-memory cache
 * of full-column results until StopCaching clears it. Each query opens its own connection, and
 * failures are caught so that callers get null or partial results instead of exceptions.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SoldeTo.DataSource
{
    /// <summary>
    /// The IDataSource members are implemented explicitly, so GetValues and LoadMatters can only be
    /// called through an IDataSource reference. GetData, StartCaching and StopCaching are public on
    /// the class itself.
    /// </summary>
    public class MySQLConnector : BaseConnector, IDataSource
    {
        /// <summary>
        /// Passed unchanged to each new MySqlConnection; no connection is kept open between calls.
        /// </summary>
        private string connectionString;

        /// <summary>
        /// Supplies the per-group SQL and field-to-column maps for GetValues, and the matter-list
        /// SQL and column names for LoadMatters. When it is null, neither method queries anything.
        /// </summary>
        private DataSourceMappingDTO mapping;

        /// <summary>
        /// Two-level cache: the normalized table name, then the normalized condition key, maps to
        /// the full-column result of that query. It is null until StartCaching is called.
        /// </summary>
        private Dictionary<string, Dictionary<string, DataTable>> cacheMemory;
        /// <summary>
        /// Set and cleared together with cacheMemory; GetData uses the cache only when both are
        /// set.
        /// </summary>
        private bool cacheEnabled;

        /// <summary>
        /// Caching starts off and must be turned on with StartCaching.
        /// </summary>
        public MySQLConnector(string connectionString, DataSourceMappingDTO mapping)
        {
            this.connectionString = connectionString;
            this.mapping = mapping;
        }
        #region public methods

        /// <summary>
        /// Getting the WE values for the selected matter
        /// </summary>
        /// <returns></returns>
        DataSourceValues IDataSource.GetValues(Matter matter, PaneDTO paneDTO)
        {
            // When the caller passes null, a fresh pane is created so a PaneDTO still comes back.
            // A non-null pane is filled in place, so any fields that no group writes keep their
            // values.
            if (paneDTO == null)
            {
                paneDTO = new PaneDTO();
            }

            DataSourceValues alldata = new DataSourceValues();
            // Created even when no query runs, so callers always get a non-null dictionary.
            alldata.CustomFields = new Dictionary<string, string>();
            // Without a mapping, groups or a matter id, nothing is queried and the pane is
            // returned as passed in, or empty if it was created above.
            if (mapping != null && mapping.Groups != null && matter?.Id != null)
            {//no mapping, no data from godata:... tag
                // Groups run in list order, each with its own connection and query. A later group
                // writing the same pane field or custom field overwrites the earlier value.
                foreach (DataSourceMappingGroupDTO group in mapping.Groups)
                {
                    // Groups without SQL are skipped entirely.
                    if (!string.IsNullOrWhiteSpace(group.Sql))
                    {
                        // A failure while connecting or running this group's SQL abandons only the
                        // rest of this group; values already written stay, and later groups still
                        // run.
                        try
                        {
                            MySqlConnection connection = new MySqlConnection(connectionString);
                            connection.Open();
                            // The ##MATTERID## placeholder becomes a bound parameter, so the
                            // matter id is passed as a value rather than spliced into the SQL
                            // text. Every occurrence refers to the same parameter.
                            MySqlCommand command = new MySqlCommand(group.Sql.Replace("##MATTERID##", "@matterId"), connection);
                            command.Parameters.Add(new MySqlParameter("matterId", matter.Id));
                            MySqlDataReader resultSet = command.ExecuteReader();
                            // A blank Type counts as SingleValues. A Type that matches none of the
                            // branches still runs the query but reads nothing from it.
                            if (
                                (string.IsNullOrWhiteSpace(group.Type) || group.Type == DSGroupTypes.SingleValues.ToString())
                                )
                            {
                                // Only the first row is used. Extra rows are ignored, and a result
                                // with no rows leaves this group's fields untouched.
                                if (resultSet.Read())
                                {
                                    // Each FieldColumns entry maps a target field name (the key)
                                    // to a result column name (the value).
                                    foreach (KeyValuePair<string, string> columnField in group.FieldColumns)
                                    {
                                        // A column missing from the result, or a value GetString
                                        // cannot read, throws here and skips only this one field.
                                        try
                                        {
                                            string value = resultSet.GetString(resultSet.GetOrdinal(columnField.Value));
                                            // Every value read lands in CustomFields under its
                                            // key, whether or not that key also names a pane
                                            // field.
                                            alldata.CustomFields[columnField.Key] = value;

                                            // Keys that parse as a DSPaneDTOFields name also set
                                            // the matching pane property; all other keys exist
                                            // only in CustomFields.
                                            if (Enum.TryParse(columnField.Key, out DSPaneDTOFields field))
                                            {
                                                switch (field)
                                                {
                                                    case DSPaneDTOFields.FileNumber:
                                                        paneDTO.FileNumber = value;
                                                        break;
                                                    case DSPaneDTOFields.Attention:
                                                        paneDTO.Attention = value;
                                                        break;
                                                    case DSPaneDTOFields.ClientFileNumber:
                                                        paneDTO.ClientFileNumber = value;
                                                        break;
                                                    case DSPaneDTOFields.Closing:
                                                        paneDTO.Closing = value;
                                                        break;
                                                    case DSPaneDTOFields.Delivery:
                                                        paneDTO.Delivery = value;
                                                        break;
                                                    case DSPaneDTOFields.Handling:
                                                        paneDTO.Handling = value;
                                                        break;
                                                    case DSPaneDTOFields.NoOfPages:
                                                        paneDTO.NoOfPages = value;
                                                        break;
                                                    case DSPaneDTOFields.ReLine:
                                                        paneDTO.ReLine = value;
                                                        break;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            else if (group.Type == DSGroupTypes.MultiValues.ToString()) //multivalue for recipients
                            {
                                // Each row becomes one recipient. The finished list replaces the
                                // pane's recipients as a whole after all rows are read.
                                List<SelectedContact> addedRecipients = new List<SelectedContact>();
                                // Every row of the result is read, in the order the SQL returns
                                // them.
                                while (resultSet.Read())
                                {
                                    // A row where no mapped column can be read still adds an empty
                                    // contact.
                                    SelectedContact to = new SelectedContact();


                                    foreach (KeyValuePair<string, string> columnField in group.FieldColumns)
                                    {
                                        try
                                        {
                                            string value = resultSet.GetString(resultSet.GetOrdinal(columnField.Value));
                                            // Keys that do not parse as DSPaneDTOFieldsRecipient
                                            // are read but otherwise ignored.
                                            if (Enum.TryParse(columnField.Key, out DSPaneDTOFieldsRecipient field))
                                            {
                                                switch (field)
                                                {
                                                    case DSPaneDTOFieldsRecipient.Address1:
                                                        // Every address field writes into Addresses[0], so
                                                        // one row yields a single address however many
                                                        // address columns are mapped.
                                                        EnsureAddressExists(to);
                                                        to.Addresses[0].Address1 = value;
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.Address2:
                                                        EnsureAddressExists(to);
                                                        to.Addresses[0].Address2 = value;
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.City:
                                                        EnsureAddressExists(to);
                                                        to.Addresses[0].City = value;
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.CompanyName:
                                                        {
                                                            // The company list is created on demand, and the
                                                            // name always goes into its first entry.
                                                            if (to.Companies == null)
                                                            {
                                                                to.Companies = new List<ACompanyDTO>();
                                                            }

                                                            if (to.Companies.Count == 0)
                                                            {
                                                                to.Companies.Add(new ACompanyDTO());
                                                            }

                                                            // The name is written both to the first company
                                                            // entry and to the flat CompanyName property.
                                                            to.Companies[0].Name = value;
                                                            to.CompanyName = value;
                                                        }
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.Country:
                                                        EnsureAddressExists(to);
                                                        to.Addresses[0].Country = value;
                                                        break;

                                                    case DSPaneDTOFieldsRecipient.Email:
                                                        // Email, Mobile, Phone and Fax each append a new
                                                        // entry tagged with its type, so mapping the same
                                                        // kind twice yields two entries.
                                                        EnsureContactInformationsExists(to);
                                                        to.ContactInformations.Add(new AContactInformationDTO()
                                                        {
                                                            Details = value,
                                                            Type = "Email"
                                                        });
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.Fax:
                                                        EnsureAddressExists(to);
                                                        // Fax, like Phone below, is written both to the
                                                        // address and to the contact-information list.
                                                        to.Addresses[0].Fax = value;

                                                        EnsureContactInformationsExists(to);

                                                        to.ContactInformations.Add(new AContactInformationDTO()
                                                        {
                                                            Details = value,
                                                            Type = "Fax"
                                                        });
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.FirstName:
                                                        to.FirstName = value;
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.JobTitle:
                                                        to.JobTitle = value;
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.LastName:
                                                        to.LastName = value;
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.Mobile:
                                                        EnsureContactInformationsExists(to);

                                                        to.ContactInformations.Add(new AContactInformationDTO()
                                                        {
                                                            Details = value,
                                                            Type = "Mobile"
                                                        });
                                                        break;

                                                    // Splits on single spaces, taking the last word as
                                                    // LastName and the rest as FirstName. For example,
                                                    // "Ann Marie Lee" gives FirstName "Ann Marie" and
                                                    // LastName "Lee", while "Lee" alone gives FirstName
                                                    // "". A separately mapped FirstName or LastName
                                                    // column may overwrite these, depending on the order
                                                    // of FieldColumns.
                                                    case DSPaneDTOFieldsRecipient.Name:
                                                        if (value != null)
                                                        {
                                                            var nameParts = value.Split(' ');
                                                            if (nameParts.Length > 0)
                                                            {
                                                                to.LastName = nameParts[nameParts.Length - 1];

                                                                var firstNameParts = nameParts.ToList();
                                                                if (firstNameParts.Count > 0)//always
                                                                {
                                                                    firstNameParts.RemoveAt(firstNameParts.Count - 1);
                                                                    to.FirstName = string.Join(" ", firstNameParts);
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.Phone:
                                                        EnsureAddressExists(to);
                                                        to.Addresses[0].Phone = value;

                                                        EnsureContactInformationsExists(to);

                                                        to.ContactInformations.Add(new AContactInformationDTO()
                                                        {
                                                            Details = value,
                                                            Type = "Phone"
                                                        });
                                                        break;

                                                    case DSPaneDTOFieldsRecipient.PostalCode:
                                                        EnsureAddressExists(to);
                                                        to.Addresses[0].PostalCode = value;
                                                        break;
                                                    case DSPaneDTOFieldsRecipient.Province:
                                                        EnsureAddressExists(to);
                                                        to.Addresses[0].Province = value;
                                                        break;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    addedRecipients.Add(to);
                                }
                                // AddedRecipients and Tos hold the same contact objects. A query
                                // that returns no rows still replaces both with empty collections.
                                paneDTO.AddedRecipients = addedRecipients;
                                paneDTO.Tos = addedRecipients.ToArray();
                                paneDTO.Recipients = null;
                            }
                            else if (group.Type == DSGroupTypes.MultiValueCC.ToString() || group.Type == DSGroupTypes.MultiValueBCC.ToString())
                            {
                                List<string> recipients = new List<string>();
                                string value;

                                while (resultSet.Read())
                                {
                                    // A temporary contact used only to assemble this row's first
                                    // and last name.
                                    SelectedContact to = new SelectedContact();
                                    foreach (KeyValuePair<string, string> columnField in group.FieldColumns)
                                    {
                                        try
                                        {
                                            value = resultSet.GetString(resultSet.GetOrdinal(columnField.Value));

                                            // Only name keys are used here; any other mapped key
                                            // is read and then ignored.
                                            if (Enum.TryParse(columnField.Key, out DSPaneDTOFieldsCC field))
                                            {
                                                switch (field)
                                                {
                                                    case DSPaneDTOFieldsCC.FirstName:
                                                        to.FirstName = value;
                                                        break;
                                                    case DSPaneDTOFieldsCC.LastName:
                                                        to.LastName = value;
                                                        break;
                                                    // Uses the same last-word split as for recipients:
                                                    // "Ann Marie Lee" yields FirstName "Ann Marie" and
                                                    // LastName "Lee".
                                                    case DSPaneDTOFieldsCC.Name:
                                                        if (value != null)
                                                        {
                                                            var nameParts = value.Split(' ');
                                                            if (nameParts.Length > 0)
                                                            {
                                                                to.LastName = nameParts[nameParts.Length - 1];

                                                                var firstNameParts = nameParts.ToList();
                                                                if (firstNameParts.Count > 0)//always
                                                                {
                                                                    firstNameParts.RemoveAt(firstNameParts.Count - 1);
                                                                    to.FirstName = string.Join(" ", firstNameParts);
                                                                }
                                                            }
                                                        }

                                                        break;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // Blank parts are dropped before joining, so a row with only a
                                    // last name gives "Lee", and a row with no names at all adds
                                    // an empty string.
                                    recipients.Add(string.Join(" ", new List<string>() { to.FirstName, to.LastName }.Where(x => !string.IsNullOrWhiteSpace(x))));
                                }

                                // One recipient per line: rows for Ann Lee and Bo Kim give "Ann
                                // Lee\r\nBo Kim". A query with no rows gives an empty string,
                                // which still overwrites the pane's CC or BCC.
                                value = string.Join("\r\n", recipients);

                                if (group.Type == DSGroupTypes.MultiValueCC.ToString())
                                {
                                    paneDTO.CC = value;
                                }
                                else
                                {
                                    paneDTO.BCC = value;
                                }

                            }
                            connection.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // The pane is attached even when nothing was queried, so callers can read
            // alldata.PaneDTO without checking.
            alldata.PaneDTO = paneDTO;

            return alldata;
        }
        /// <summary>
        /// Creates the list only when it is missing and keeps existing entries, so repeated calls
        /// for one contact accumulate entries.
        /// </summary>
        private static void EnsureContactInformationsExists(SelectedContact contact)
        {
            if (contact.ContactInformations == null)
            {
                contact.ContactInformations = new List<AContactInformationDTO>();
            }
        }
        /// <summary>
        /// Guarantees an element at index 0, so all address fields of one row write into the same
        /// entry.
        /// </summary>
        private static void EnsureAddressExists(SelectedContact contact)
        {
            if (contact.Addresses == null)
            {
                contact.Addresses = new List<AuthorAddressDTO>();
            }
            if (contact.Addresses.Count == 0)
            {
                contact.Addresses.Add(new AuthorAddressDTO());
            }
        }

        /// <summary>
        /// Returns null when the mapping lacks the list SQL or the code column, or when the query
        /// fails. A successful query with no rows gives an empty list.
        /// </summary>
        List<Matter> IDataSource.LoadMatters(string filter)
        {
            if (mapping == null || string.IsNullOrWhiteSpace(mapping.MatterListSql) || string.IsNullOrWhiteSpace(mapping.MatterCodeColumn))
            {
                return null;
            }
            try
            {
                MySqlConnection connection = new MySqlConnection(connectionString);
                connection.Open();
                // ##FILTER## becomes a bound parameter that carries the caller's filter text
                // unchanged.
                MySqlCommand command = new MySqlCommand(mapping.MatterListSql.Replace("##FILTER##", "@filter"), connection);
                command.Parameters.Add(new MySqlParameter("filter", filter));
                MySqlDataReader resultSet = command.ExecuteReader();
                List<Matter> matters = new List<Matter>();
                // An ordinal stays -1 for any column that is not configured or not found in the
                // result.
                int idColumn = -1;
                int nameColumn = -1;
                int descColumn = -1;
                int clientnameColumn = -1;
                int codeColumn = -1;
                while (resultSet.Read())
                {
                    // Column positions are resolved once, on the first row, and reused for every
                    // later row of the same result.
                    if (matters.Count == 0)
                    {
                        //first row, get ordinals
                        try
                        {
                            // Each lookup is wrapped separately, so one missing or unset column
                            // name does not prevent resolving the others.
                            idColumn = resultSet.GetOrdinal(mapping.MatterIdColumn);
                        }
                        catch
                        {
                        }
                        try
                        {
                            nameColumn = resultSet.GetOrdinal(mapping.MatterNameColumn);
                        }
                        catch
                        {
                        }
                        try
                        {
                            descColumn = resultSet.GetOrdinal(mapping.MatterDescriptionColumn);
                        }
                        catch
                        {
                        }
                        try
                        {
                            clientnameColumn = resultSet.GetOrdinal(mapping.MatterClientNameColumn);
                        }
                        catch
                        {
                        }
                        try
                        {
                            codeColumn = resultSet.GetOrdinal(mapping.MatterCodeColumn);
                        }
                        catch
                        {
                        }
                    }

                    var matter = new Matter();
                    // The id is read as text first; if that throws, it is retried as a 64-bit
                    // integer converted to text, and if both fail Id stays null.
                    try
                    {
                        matter.Id = resultSet.GetString(idColumn);
                    }
                    catch
                    {
                        try
                        {
                            matter.Id = resultSet.GetInt64(idColumn).ToString();
                        }
                        catch
                        {
                        }
                    }
                    try
                    {
                        // Unlike the guarded columns below, Name is read even when its ordinal is
                        // -1; the read then throws and Name stays null.
                        matter.Name = resultSet.GetString(nameColumn);
                    }
                    catch
                    {
                    }
                    // Optional columns are read only if they were found on the first row.
                    if (descColumn >= 0)
                    {
                        try
                        {
                            matter.Description = resultSet.GetString(descColumn);
                        }
                        catch
                        {
                        }
                    }
                    if (clientnameColumn >= 0)
                    {
                        try
                        {
                            matter.ClientName = resultSet.GetString(clientnameColumn);
                        }
                        catch
                        {
                        }
                    }
                    if (codeColumn >= 0)
                    {
                        try
                        {
                            matter.Code = resultSet.GetString(codeColumn);
                        }
                        catch
                        {
                        }
                    }
                    // Every row adds a matter, even if none of its fields could be read.
                    matters.Add(matter);
                }
                connection.Close();

                return matters;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a select from the given parts and fills a DataTable. Returns an empty table when
        /// table, condition or columns is null, and null when the query fails. Join pairs are used
        /// in order, and the first pair with a null table or condition ends the chain; for example,
        /// joinTable3 is ignored when joinTable2 is null.
        /// </summary>
        public DataTable GetData(
            string table,
            string condition,
            string columns,
            string joinTable = null,
            string joinCondition = null,
            string joinTable2 = null,
            string joinCondition2 = null,
            string joinTable3 = null,
            string joinCondition3 = null,
            string joinTable4 = null,
            string joinCondition4 = null,
            Dictionary<string, string> parameters = null,
            bool join4left = false,
            bool noCache = false,
            bool join2left = false
            )
        {
            DataTable result = new DataTable();
            // Only join-free requests are served from the cache. noCache forces a live query, and
            // GetChachedData relies on that to fetch without coming back here.
            if (!noCache && cacheEnabled && cacheMemory != null && joinTable == null && table != null && condition != null && columns != null)
            {
                return GetChachedData(table, condition, columns, parameters);
            }

            if (table != null && condition != null && columns != null)
            {
                string sql = null;
                if (joinTable == null || joinCondition == null)
                {
                    // Without a first join pair, all later join arguments are ignored.
                    sql = "select " + columns + " from " + table + " where " + condition;
                }
                else if (joinTable2 == null || joinCondition2 == null)
                {
                    // For example, table "orders o", joinTable "clients c", joinCondition "c.id =
                    // o.client_id", condition "o.id = @id" and columns "o.id, c.name" produce
                    // "select o.id, c.name from orders o join clients c on c.id = o.client_id
                    // where o.id = @id".
                    sql = "select " + columns + " from " + table + " join " + joinTable + " on " + joinCondition + " where " + condition;
                }
                else if (joinTable3 == null || joinCondition3 == null)
                {
                    // join2left turns the second join into a left join only in this two-join form;
                    // the three- and four-join forms use an inner join there regardless.
                    sql = "select " + columns + " from " + table + " join " + joinTable + " on " + joinCondition + " " + (join2left ? "left join" : "join") + " " + joinTable2 + " on " + joinCondition2 + " where " + condition;
                }
                else if (joinTable4 == null || joinCondition4 == null)
                {
                    sql = "select " + columns + " from " + table + " join " + joinTable + " on " + joinCondition + " join "
                        + joinTable2 + " on " + joinCondition2 + " join "
                        + joinTable3 + " on " + joinCondition3 + " where " + condition;
                }
                else
                {
                    // join4left affects only the fourth join; every other join in this form is an
                    // inner join.
                    sql = "select " + columns + " from " + table + " join " + joinTable + " on " + joinCondition + " join "
                        + joinTable2 + " on " + joinCondition2 + " join "
                        + joinTable3 + " on " + joinCondition3 + " " + (join4left ? "left join" : "join") + " "
                        + joinTable4 + " on " + joinCondition4 + " where " + condition;
                }


                try
                {
                    MySqlConnection connection = new MySqlConnection(connectionString);
                    connection.Open();

                    MySqlCommand command = new MySqlCommand(sql, connection);

                    // Parameter names are used as given, so they must match the placeholders
                    // written into the condition or join conditions. All values are bound as
                    // strings.
                    if (parameters != null)
                    {
                        foreach (var kvp in parameters)
                        {
                            command.Parameters.AddWithValue(kvp.Key, kvp.Value);
                        }
                    }

                    MySqlDataAdapter adapter = new MySqlDataAdapter(command);

                    // Fill creates the columns from the result schema and adds one row per record.
                    adapter.Fill(result);

                    connection.Close();
                }
                catch (Exception)
                {
                    return null;
                }


            }


            return result;
        }

        /// <summary>
        /// Answers a request from the cache: on a miss it loads all columns of the table for the
        /// condition, then projects the requested columns. Returns null when the load fails;
        /// nothing is cached in that case, so the next call retries.
        /// </summary>
        private DataTable GetChachedData(string table, string condition, string columns, Dictionary<string, string> parameters)
        {
            // Brackets and spaces are removed so that differently formatted spellings share one
            // entry; for example, "[app].[Items]" and "app.Items" both key to "app.Items".
            string tableIndex = table.Replace("[", "").Replace("]", "").Replace(" ", "");
            // The condition key is the cleaned condition after ReplaceParameters with this call's
            // parameters. Any later call producing the same key reuses the stored table.
            string conditionIndex = ReplaceParameters(condition.Replace("[", "").Replace("]", "").Replace(" ", ""), parameters);
            string columnsCleaned = columns.Replace("[", "").Replace("]", "").Replace(" ", "");

            if (!cacheMemory.ContainsKey(tableIndex)) cacheMemory[tableIndex] = new Dictionary<string, DataTable>();

            if (!cacheMemory[tableIndex].ContainsKey(conditionIndex))
            {
                // Fetches every column with noCache set, so one entry can serve later requests for
                // any subset of columns and this call does not loop back into the cache path.
                var dt = GetData(table, condition, "*", null, null, null, null, null, null, null, null, parameters, false, true);
                if (dt != null)
                    cacheMemory[tableIndex][conditionIndex] = dt;
            }

            DataTable item;
            if (cacheMemory[tableIndex].TryGetValue(conditionIndex, out item))
            {
                // Requested names are compared case-sensitively and exactly after spaces and
                // brackets are stripped, so a qualified name such as "m.Name" matches no column
                // and stays empty.
                string[] columnsArr = columnsCleaned.Split(',');

                DataTable output = new DataTable();

                foreach (var c in columnsArr)
                {
                    // Output columns follow the requested order and carry the requested names.
                    output.Columns.Add(c);
                }
                var colInfo = item.Columns.Cast<DataColumn>().ToList();
                foreach (DataRow row in item.Rows)
                {
                    //Create new row from the "output" table
                    output.Rows.Add();
                    //Loop through the columns that we want to return
                    for (int i = 0; i < columnsArr.Length; i++)
                    {
                        //Get the column indexes for the columns that we wish to return
                        var col = colInfo.Where(x => x.ColumnName == columnsArr[i]).FirstOrDefault();
                        // A requested column that is missing from the cached table is left as
                        // DBNull in every row.
                        if (col != null)
                        {
                            //Enter the data from the 2ND table if the column is included in our desired output
                            //"index" is the index based on the 2nd table, so we use colInfo to get the index
                            output.Rows[output.Rows.Count - 1][i] = row.ItemArray[colInfo.IndexOf(col)];
                        }
                    }
                }
                // The cached table itself is never returned; each call builds a new table from its
                // values.
                return output;
            }

            return null;
        }

        /// <summary>
        /// Each call starts with an empty cache and discards anything gathered before.
        /// </summary>
        public void StartCaching()
        {
            cacheMemory = new Dictionary<string, Dictionary<string, DataTable>>();
            cacheEnabled = true;
        }

        /// <summary>
        /// Drops every cached table, so later GetData calls query the database again.
        /// </summary>
        public void StopCaching()
        {
            cacheMemory = null;
            cacheEnabled = false;
        }
        #endregion

    }
}
