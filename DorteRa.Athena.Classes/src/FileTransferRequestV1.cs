/*
 * Names the file to transfer; Filename stays empty unless set by the constructor or directly.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class FileTransferRequestV1 {
        public String Filename = "";

        public FileTransferRequestV1() {
        }

        public FileTransferRequestV1(String Filename) {
            this.Filename = Filename;
        }
    }
}
