using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO.Ports;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// This class allows reading the Path Loss.
    /// There is no setter method. User must create an instance of this class before calling getter methods.
    /// This getter method should be invoked at eNodeB level.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetPathLoss : PathLoss
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance">PHY Object</param>
        public GetPathLoss(PHY instance)
            : base(instance)
        {
            // The base constructor receives the same PHY object; this assignment also keeps it in
            // PHYRef, which the inherited getters are expected to read.
            PHYRef = instance;
        }

    }   //End of class GetPathLoss
}
