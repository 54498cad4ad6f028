/*
 * Returns file data, either as bytes or as a string, with its name, a status and error text.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class FileTransferResponseV1 {
        public byte[] Content = null;
        public String Filename = "";
        public String ErrorMsg = "";
        /// <summary>
        /// Starts as Error, and the two-argument constructor leaves it there, so success must be
        /// set explicitly; Content stays null unless given.
        /// </summary>
        public StatusEnum Status = StatusEnum.Error;
        public String ContentString = "";

        public FileTransferResponseV1() {
        }

        public FileTransferResponseV1(String Filename, byte[] Content) {
            this.Filename = Filename;
            this.Content = Content;
        }
    }
}
