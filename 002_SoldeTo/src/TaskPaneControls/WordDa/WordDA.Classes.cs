/*
 * Holds the data types for the clause builder and the data-fill pane. These are question
 * definitions with their variable names and answers, and a collection of key/value answers that
 * round-trips through XML. DataFillAnswers also keeps one static RetainedAnswers instance shared
 * by every caller.
 */
using SoldeTo.Common.DTOs;
using SoldeTo.DataSource;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.Windows.Inform;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;

namespace SoldeTo.TaskPaneControls.WordDa
{
    public class ClauseBuilderIntegerQuestion
    {
        public string Variable { get; set; }
        public string Question { get; set; }

        public ClauseBuilderIntegerQuestion(string id, string question)
        {
            Variable = id;
            Question = question;
        }
    }

    public class ClauseBuilderQuestion
    {
        public string Variable {get; set;}
        public string Question {get; set;}
        public string Answer1 {get; set;}
        public string Answer2 {get; set;}

        public List<string> AdditionalAnswers { get; set; }

        /// <summary>
        /// Numbers the extra answers from 3, since Answer1 and Answer2 take 1 and 2, so two
        /// additional answers become 3 and 4. The list is rebuilt on each read, is empty when
        /// AdditionalAnswers is null, and is left out of JSON and data-contract serialization.
        /// </summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public List<QuestionAdditionalAnswer> AdditionalAnswersWithNr
        {
            get
            {
                var ret = new List<QuestionAdditionalAnswer>();

                if (AdditionalAnswers != null)
                {
                    for (int i = 0; i < AdditionalAnswers.Count; i++)
                    {
                        ret.Add(new QuestionAdditionalAnswer { Answer = AdditionalAnswers[i], Number = i + 3 });
                    }
                }

                return ret;
            }
        }

        public ClauseBuilderQuestion(string id, string question, string answer1, string answer2, List<string> additionalAnswers)
        {
            Variable = id;
            Question = question;
            Answer1 = answer1;
            Answer2 = answer2;
            AdditionalAnswers = additionalAnswers;
        }
    }
    
    public class DataFillAnswers
    {
        /// <summary>
        /// Sets Answers and PaneDTO so that new instances, including those XmlSerializer creates
        /// through this constructor, start with them non-null. SelectedEntities and AOSResult stay
        /// null.
        /// </summary>
        public DataFillAnswers()
        {
            Answers = new List<DataFillAnswer>();
            PaneDTO = new PaneDTO();
        }

        public static DataFillAnswers RetainedAnswers
        {
            get;set;
        }

        public List<DataFillAnswer> Answers { get; set; }

        public PaneDTO PaneDTO { get; set; }

        public AOSDialogResult AOSResult { get; set; }

        public List<SelectedEntityModel> SelectedEntities { get; set; }

        public string ToXML()
        {
            using (StringWriter sw = new StringWriter())
            {
                // Using the runtime type means a derived instance is written with its own members.
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                xmlSerializer.Serialize(sw, this);
                return sw.ToString();
            }
        }

        public static DataFillAnswers LoadFromXMLString(string xmlText)
        {
            using (StringReader sw = new StringReader(xmlText))
            using (XmlReader reader = XmlReader.Create(sw, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataFillAnswers));
                return xmlSerializer.Deserialize(reader) as DataFillAnswers;
            }
        }
    }
    
    public class DataFillAnswer
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

}
