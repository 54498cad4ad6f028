/*
 * Three flags for Android, Windows and iOS options, each false until set.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaSystemOptionsV1 {
        public Boolean AndroidOption = false;
        public Boolean WindowsOption = false;
        public Boolean IOsOptions = false;
    }
}
