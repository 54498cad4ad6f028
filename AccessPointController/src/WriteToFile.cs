/*
 * Appends one configured line of text to a log file as a logging step. StartLogging makes sure
 * Directory exists, opens Directory combined with Filename in append mode, and writes TextStr
 * followed by a line break. It records success or the exception message in Error and
 * ErrorDescription. StopLogging and Commit only mark the step done. The entry points report Pass,
 * so callers must read Error to detect a failed write.
 */
using System;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DLTestCase;
using AccessPointController;

namespace AccessPointController
{
    public class WriteToFile : BaseStepEx, ILoggingStep
    {

        #region ATTRIBUTES
        /// <summary>
        /// Same default file and directory as DeleteFile, so an unconfigured DeleteFile step
        /// removes the file this step appends to.
        /// </summary>
        private string _filename = "WifiLogging.txt";
        private string _directory = @"c:\\temp";
        /// <summary>
        /// Written as is, so an empty value still appends a blank line.
        /// </summary>
        private string _textStr = "";
        private string _errorDescription = "";
        private bool _error = false;

        [Category("1. File Details"),
        Description("Name of the file to save the data too."),
        DisplayName("Filename"),
        PropertyOrder(100)]
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        [Category("1. File Details"),
        Description("Directory where to store the file"),
        DisplayName("Directory"),
        PropertyOrder(200)]
        public string Directory
        {
            get { return _directory; }
            set { _directory = value; }
        }

        [Category("1. File Details"),
        Description("Data to be stored."),
        DisplayName("TextStr"),
        PropertyOrder(300)]
        public string TextStr
        {
            get { return _textStr; }
            set { _textStr = value; }
        }

        [Category("2. Error Info"),
        Description("Contains the error description."),
        PropertyOrder(200), DisplayName("Error Description")]
        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        [Category("2. Error Info"),
        Description("Indicates if an error has occured."),
        PropertyOrder(300), DisplayName("Error Status")]
        public bool Error
        {
            get { return _error; }
        }

        #endregion

        [Browsable(false)]
        public override bool Done
        {
            get
            {
                // Reads true on every access, whatever the setter forwarded to base.Done.
                return true;
            }
            set
            {
                base.Done = value;
            }
        }

        [Browsable(false)]
        public Hashtable Options
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        
        public virtual DLSResultEnum StartLogging()
        {
            DLSResultEnum result = DLSResultEnum.Pass;

            //------------
            //PERFORM TEST
            //------------
            SaveTextStr();

            Done = true;
            return result;
        }

        public virtual DLSResultEnum StopLogging()
        {
            DLSResultEnum result = DLSResultEnum.Pass;

            Done = true;
            return result;
        }

        public virtual DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.Pass;

            Done = true;
            return result;
        }

        private void SaveTextStr()
        {
            DirectoryInfo te = new DirectoryInfo(_directory);
            
            try
            {
                //IF DIRECTORY DOES NOT EXISTS
                if (te.Exists == false)
                {
                    // Create also builds any missing parent folders, so a nested path works on
                    // first use.
                    te.Create();
                }

                //SAVE DETAILS INTO FILE
                using (StreamWriter outfile = new StreamWriter(Path.Combine(_directory, _filename), true))
                {
                    outfile.WriteLine(_textStr);
                    outfile.Flush();
                    outfile.Close();
                }

                // Set only after the write completes. Any exception from creating the folder,
                // opening the file or writing skips these lines and lands in the catch.
                _errorDescription = "NO ERROR";
                _error = false;
            }
            catch (Exception e)
            {
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
            }
        }
    }
}
