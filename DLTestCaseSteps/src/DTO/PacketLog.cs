/*
 * Collects packets of one record type into uplink and downlink lists and saves them as a numbered
 * log file. Construction takes the folder, file name and extension defaults from a new T, e.g.
 * folder "SIPLog", file "SIP" and extension ".log" for SIPInfo. An optional file name argument
 * then overrides these defaults and enables logging. Add routes each packet by IsUplink, Get hands
 * out the live list, and Save builds the target path and passes the whole object to the XML
 * serializer service. Only the two packet lists are marked for serialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using DLTestCaseSteps.Util;

using System.Xml.Serialization;


namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// The {0} placeholder takes the generic argument's name, so PacketLog&lt;SIPInfo&gt; gets the
    /// contract name PacketLog.SIPInfo with no namespace.
    /// </summary>
    [DataContract(Name = "PacketLog.{0}", Namespace = "")]
    public class PacketLog<T> where T : IPacketInfo, new()
    {
        #region Variables
        private string resultFolder = null;
        private string logDirectory = String.Empty;
        private string logFileName = String.Empty;
        private string logFileExt = ".log";
        private bool logEnabled = false;

        private List<T> uplinkPacketList = new List<T>();
        private List<T> downlinkPacketList = new List<T>();

        public enum Direction { Uplink, DownLink };
        #endregion

        #region Properties

        [XmlIgnore]
        [IgnoreDataMember]
        public string ResultFolder
        {
            get { return resultFolder; }
            set { resultFolder = value; }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public string LogDirectory
        {
            get { return logDirectory; }
            set { logDirectory = value; }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public string LogFileName
        {
            get { return logFileName; }
            set
            {
                // Parse path
                string path = Path.GetDirectoryName(value);
                // A bare name has no directory part, so the current directory is kept;
                // "Logs/trace.xml" sets directory "Logs", name "trace" and extension ".xml".
                if (!string.IsNullOrEmpty(path)) logDirectory = path;

                // Parse filename
                logFileName = Path.GetFileNameWithoutExtension(value);

                // Parse extension
                string ext = Path.GetExtension(value);
                if (!string.IsNullOrEmpty(ext)) logFileExt = ext;
            }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public string LogFileExtension
        {
            get { return logFileExt; }
            set 
            {
                logFileExt = value;
                // A value without a leading dot passes through this setter a second time with one
                // added, so "xml" becomes ".xml"; the second pass then stops.
                if (!logFileExt.StartsWith(".")) LogFileExtension = '.' + LogFileExtension;
            }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public bool LogEnabled
        {
            get { return logEnabled; }
            set
            {
                logEnabled = value;

                // Enabling with no file name picks a default from the record type: "SIP" becomes
                // "SIPPacket", while a name already containing "packet" in any case is kept.
                if (logEnabled && string.IsNullOrEmpty(logFileName))
                {
                    // default logfile name
                    T TD = new T();
                    string filename = TD.PacketInfoName;
                    if (!filename.ToLower().Contains("packet")) filename += "Packet";
                    logFileName = filename;
                }
            }
        }

        [DataMember]
        public List<T> UplinkPacketList
        {
            get 
            {
                return uplinkPacketList;
            }
            set 
            {
                uplinkPacketList = value;
            }
        }

        [DataMember]
        public List<T> DownlinkPacketList
        {
            get 
            { 
                return downlinkPacketList; 
            }
            set 
            { 
                downlinkPacketList = value; 
            }
        }

        #endregion

        #region Public Methods

        internal PacketLog()
        {
            InitializeVars();
        }

        public PacketLog(String ResultFolder, string Filename = null)
        {
            resultFolder = ResultFolder;
            InitializeVars(Filename);
        }

        private void InitializeVars(string Filename = null)
        {
            T TD = new T();

            if (!string.IsNullOrEmpty(TD.PacketInfoName))
            {
                logDirectory = TD.PacketInfoName + "Log";
                logFileName = TD.PacketInfoName;
            }

            if (!string.IsNullOrEmpty(TD.PacketLogFileExt))
            {
                logFileExt = TD.PacketLogFileExt;
            }

            // Goes through the LogFileName setter, so a path or extension inside the argument also
            // replaces the defaults; logging is enabled only if a file name part remains.
            if (!string.IsNullOrEmpty(Filename))
            {
                LogFileName = Filename;
                logEnabled = !string.IsNullOrEmpty(logFileName);
            }
        }

        public void Add(IPacketInfo packet)
        {
            // The cast needs the packet to be a T; any other IPacketInfo throws
            // InvalidCastException.
            if (packet.IsUplink) uplinkPacketList.Add((T)packet);
            else downlinkPacketList.Add((T)packet);
        }

        public List<T> Get(Direction direction)
        {
            // Returns the stored list itself, not a copy, so callers see later Add calls and can
            // change the log's contents.
            if (direction == Direction.Uplink) return uplinkPacketList;
            else return downlinkPacketList;
        }

        public void Save()
        {
            string filename = GetLogfileFullPath();
            // A null path, which comes from an unset result folder, skips saving without error.
            if (!string.IsNullOrEmpty(filename))
            {
                XmlSerializerService.Service.SerializeToFile(this, filename);
            }
        }
        #endregion

        #region Private Methods
        private string GetLogfileFullPath()
        {
            if (string.IsNullOrEmpty(resultFolder)) return null;

            string directory = Path.Combine(resultFolder, logDirectory);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Every file with this extension counts, whatever its name: with two .log files
            // present, the name "SIP" yields "SIP2.log".
            string[] files = Directory.GetFiles(directory, "*" + logFileExt, SearchOption.TopDirectoryOnly);
            string filename = logFileName + files.Length.ToString() + logFileExt;

            return Path.Combine(directory, filename);
        }
        #endregion
    }
}
