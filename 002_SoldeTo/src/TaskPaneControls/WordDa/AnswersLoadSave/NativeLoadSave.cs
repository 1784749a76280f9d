/*
 * Saves data-fill answers to a user-chosen JSON or XML file and loads them back, using WinForms
 * file dialogs. The format is chosen from the extension: one containing "json" uses Newtonsoft
 * JSON, and anything else uses DataFillAnswers' XML methods. When saving over an existing file,
 * the user can overwrite, merge into the file, pick another name, or cancel. Loading shows the
 * open dialog on LoadSaveManager's dispatcher thread and reads the file on the calling thread.
 */
using SoldeTo.Util;
using SoldeTo.Windows.WordDa;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave
{
    public class NativeLoadSave : IAnswersLoadSave
    {
        public override void SaveAnswers(DataFillAnswers fieldValues)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "JSON files (*.json)|*.json|XML files (*.xml)|*.xml";
            saveFileDialog.AddExtension = true;
            // Left off because an existing file is handled below by DataFillFileExistsDialog,
            // which offers more choices than a yes/no prompt.
            saveFileDialog.OverwritePrompt = false;

            string initialDirectory = SettingsManager.GetGeneralSetting("DefaultDataFilePath");
            string filterDir = string.Empty;
            try
            {
                // The setting may contain %VARIABLES%; if expansion throws, for example on a null
                // setting, the raw value is used. Blank leaves the dialog's default folder.
                filterDir = System.Environment.ExpandEnvironmentVariables(initialDirectory);
            }
            catch (Exception)
            {
                filterDir = initialDirectory;
            }
            if (!string.IsNullOrWhiteSpace(filterDir))
            {
                saveFileDialog.InitialDirectory = filterDir;
            }

            // The dialog result is not checked. A cancelled dialog leaves FileName empty, so the
            // block below is skipped and nothing is written.
            saveFileDialog.ShowDialog();

            if (!string.IsNullOrWhiteSpace(saveFileDialog.FileName))
            {
                bool appendToFile = false;
                if (System.IO.File.Exists(saveFileDialog.FileName))
                {
                    DataFillFileExistsDialog dataFillFileExistsDialog = new DataFillFileExistsDialog();
                    dataFillFileExistsDialog.ShowDialog();

                    switch (dataFillFileExistsDialog.Result)
                    {
                        case DataFillFileExistsResult.Overwrite:
                            break;

                        case DataFillFileExistsResult.Add:
                            appendToFile = true;
                            break;

                        case DataFillFileExistsResult.Rename:
                            // Reopens the whole save flow with the same values; returning right
                            // after keeps this call from writing anything.
                            SaveAnswers(fieldValues);
                            return;
                        case DataFillFileExistsResult.Cancel:
                            return;

                        // Any other result falls through like Overwrite.
                        default:
                            break;
                    }
                }

                // In append mode, a file that fails to read or merge is reported below and nothing
                // is written, so the file's previous contents stay as they were.
                DataFillAnswers existingFillAnswers = new DataFillAnswers();
                if (appendToFile)
                {
                    try
                    {
                        // An extension that contains "json" after lowering is read as JSON;
                        // anything else, including ".xml" or no extension, is parsed as XML.
                        if (Path.GetExtension(saveFileDialog.FileName).ToLower().Contains("json"))
                        {
                            existingFillAnswers = JsonConvert.DeserializeObject<DataFillAnswers>(System.IO.File.ReadAllText(saveFileDialog.FileName));
                        }
                        else
                        {
                            existingFillAnswers = DataFillAnswers.LoadFromXMLString(System.IO.File.ReadAllText(saveFileDialog.FileName));
                        }

                        // AOSResult and SelectedEntities from the file are replaced only when the
                        // new answers carry an AOSResult; otherwise the file's values stay.
                        if (fieldValues.AOSResult != null)
                        {
                            existingFillAnswers.AOSResult = fieldValues.AOSResult;
                            existingFillAnswers.SelectedEntities = fieldValues.SelectedEntities;
                        }

                        if (existingFillAnswers.PaneDTO != null)
                        {
                            existingFillAnswers.PaneDTO.Merge(fieldValues.PaneDTO);
                        }
                        else
                        {
                            existingFillAnswers.PaneDTO = fieldValues.PaneDTO;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        return;
                    }
                }
                else
                {
                    // Overwrite: the pane, AOS result and entities come from the current values
                    // rather than from the file.
                    existingFillAnswers.PaneDTO = fieldValues.PaneDTO;
                    existingFillAnswers.AOSResult = fieldValues.AOSResult;
                    existingFillAnswers.SelectedEntities = fieldValues.SelectedEntities;
                }

                // Upsert by Key: the first existing answer with that key gets the new value, and
                // otherwise a copy is added. For example, a file holding A=1, B=2 merged with A=3,
                // C=4 ends up A=3, B=2, C=4.
                foreach (DataFillAnswer fieldValue in fieldValues.Answers)
                {
                    DataFillAnswer existingFieldValue = existingFillAnswers.Answers.Where(x => x.Key == fieldValue.Key).FirstOrDefault();
                    if (existingFieldValue == null)
                    {
                        existingFillAnswers.Answers.Add(new DataFillAnswer()
                        {
                            Key = fieldValue.Key,
                            Value = fieldValue.Value
                        });
                    }
                    else
                    {
                        existingFieldValue.Value = fieldValue.Value;
                    }
                }

                // The write format follows the same extension rule as the read, so a merged XML
                // file stays XML. Write errors are not caught here.
                if (Path.GetExtension(saveFileDialog.FileName).ToLower().Contains("json"))
                {
                    string valuesSerialized = JsonConvert.SerializeObject(existingFillAnswers);
                    System.IO.File.WriteAllText(saveFileDialog.FileName, valuesSerialized);
                }
                else
                {
                    string xmlValues = existingFillAnswers.ToXML();
                    System.IO.File.WriteAllText(saveFileDialog.FileName, xmlValues);
                }
            }
        }

        public override DataFillAnswers LoadAnswersImplementation()
        {
            string fileName = null;

            // Invoke blocks until the dialog closes; fileName is captured from inside the
            // callback.
            LoadSaveManager.MainThreadDispatcher.Invoke((Action)(() =>
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "JSON files (*.json)|*.json|XML files (*.xml)|*.xml";

                string initialDirectory = SettingsManager.GetGeneralSetting("DefaultDataFilePath");
                string filterDir = string.Empty;
                try
                {
                    filterDir = System.Environment.ExpandEnvironmentVariables(initialDirectory);
                }
                catch (Exception)
                {
                    filterDir = initialDirectory;
                }
                if (!string.IsNullOrWhiteSpace(filterDir))
                {
                    openFileDialog.InitialDirectory = filterDir;
                }

                openFileDialog.ShowDialog();
                openFileDialog.Multiselect = false;
                fileName = openFileDialog.FileName;
            }));

            // An empty name from a cancelled dialog gives null.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                DataFillAnswers fillAnwsers = new DataFillAnswers();
                try
                {
                    if (Path.GetExtension(fileName).ToLower().Contains("json"))
                    {
                        fillAnwsers = JsonConvert.DeserializeObject<DataFillAnswers>(System.IO.File.ReadAllText(fileName));
                    }
                    else
                    {
                        fillAnwsers = DataFillAnswers.LoadFromXMLString(System.IO.File.ReadAllText(fileName));
                    }

                    // A read or parse failure also returns null, the same result as a cancelled
                    // dialog, so callers cannot tell the two apart.
                    return fillAnwsers;
                }
                catch (Exception ex)
                {
                }
            }

            return null;
        }
    }
}
