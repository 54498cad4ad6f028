/*
 * Removes a configured log file as a logging step. StartLogging combines Directory and Filename
 * into a path, deletes that file, and records the outcome in Error and ErrorDescription rather
 * than in the step result. StopLogging and Commit only mark the step done. All three entry points
 * report Pass, so a caller that needs to know whether the delete worked has to read Error
 * afterwards.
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
    public class DeleteFile : BaseStepEx, ILoggingStep
    {
        #region ATTRIBUTES

        /// <summary>
        /// Default file name, which together with _directory forms the path that DeleteLogFile
        /// removes; WriteToFile starts from the same pair of defaults, so two unconfigured steps
        /// act on one file.
        /// </summary>
        private string _filename = "WifiLogging.txt";
        private string _directory = @"c:\\temp";
        /// <summary>
        /// Starts empty and stays empty until a delete attempt either reaches the
        /// existing-directory branch or throws.
        /// </summary>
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
            // Reads true on every access, whatever value the setter last forwarded to base.Done.
            get
            {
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
            DeleteLogFile();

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

        private void DeleteLogFile()
        {
            // When the directory is missing, nothing is deleted and _error and _errorDescription
            // keep their earlier values, so "NO ERROR" or old exception text can remain from a
            // previous call.
            DirectoryInfo te = new DirectoryInfo(_directory);

            try
            {
                //IF DIRECTORY EXISTS
                if(te.Exists)
                {
                    // File.Delete does not throw when the file itself is absent, so a missing file
                    // inside an existing directory still ends as "NO ERROR".
                    File.Delete(Path.Combine(_directory, _filename));
                    _errorDescription = "NO ERROR";
                    _error = false;
                }
            }
            catch (Exception e)
            {
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
            }
        }

    }
}
