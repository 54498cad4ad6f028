/*
 * Names a Folder to list. It is empty by default and set by the one-argument constructor.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class DebugFileListRequestV1 {
        public String Folder = "";

        public DebugFileListRequestV1() {
        }

        public DebugFileListRequestV1(String Folder) {
            this.Folder = Folder;
        }
    }
}
