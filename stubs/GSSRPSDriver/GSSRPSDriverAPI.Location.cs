// Stand-in for the GSS record/playback system driver (GSSRPSDriver): playback, file, config,
// attenuation and media members the SS.Location.GSSRPS steps call. Each call is recorded in
// Calls; files "on the unit" are those a test puts in Files.
using System;
using System.Collections.Generic;

namespace GSSRPSDriver
{
    public enum RPSConfigModeEnum { LOAD, SAVE }

    public partial class GSSRPSDriverAPI
    {
        public List<string> Calls = new List<string>();
        public HashSet<string> Files = new HashSet<string>();
        public int Attenuation { get; private set; }
        public Enum MediaType { get; private set; }

        private void Record(string name, params object[] args) { Calls.Add(name + "(" + string.Join(",", args) + ")"); }

        public void Play(int offset, string fileName, Enum trigger) { Status = RPSStatusEnum.RPS_STATUS_RUNNING; Record("Play", offset, fileName, trigger); }
        public void GetFile(string remoteFile, string localFile, string type) { Record("GetFile", remoteFile, localFile, type); }
        public bool IsFileExists(string fileName, string directoryName, string type) { Record("IsFileExists", fileName, directoryName, type); return Files.Contains(directoryName + "/" + fileName); }
        public void SetConfig(RPSConfigModeEnum mode, string fileName, string type) { Record("SetConfig", mode, fileName, type); }
        public void SetAttenuation(int attenuation) { Attenuation = attenuation; Record("SetAttenuation", attenuation); }
        public void SelectMediaType(Enum mediaType) { MediaType = mediaType; Record("SelectMediaType", mediaType); }
    }
}
