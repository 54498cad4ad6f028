/*
 * Returns a list of file names with a status and error text; the list starts empty and ErrorMsg
 * starts as an empty string.
 */
using System;
using System.Collections.Generic;

namespace DorteRa.Athena.Classes {
    public class DebugFileListResponseV1 {
        /// <summary>
        /// new StatusEnum() yields 0, which is Unknown.
        /// </summary>
        public StatusEnum Status = new StatusEnum();
        public List<String> DebugFileList = new List<String>();
        public String ErrorMsg = "";

        public DebugFileListResponseV1() {
        }

        public DebugFileListResponseV1(List<String> FileList) {
            // Stores the caller's list reference rather than a copy, so later changes to that list
            // show here; a null argument replaces the empty default.
            DebugFileList = FileList;
        }
    }
}
