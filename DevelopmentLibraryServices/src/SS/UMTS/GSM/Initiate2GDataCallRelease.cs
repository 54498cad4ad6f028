using System;
using AirAccessHSLib;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
   /// <summary>
    /// Class Initiate2GDataCallRelease.
   /// </summary>
   [Serializable]
   [ClassInterface(ClassInterfaceType.AutoDual)]
   public class Initiate2GDataCallRelease : BaseActionStep
   {
      /// <summary>
      /// The reference of the DLS Platform
      /// </summary>
      [NonSerialized]
      private DLSMain DLSRef;
      ///<summary>
      /// Instantiates a new Initiate2GDataCallRelease instance
      /// </summary>
      /// <param name="instance">The reference of the DLS Platform</param>
      public Initiate2GDataCallRelease(DLSMain instance)
      {
         DLSRef = instance;
         InitializeVars();
      }
      /// <summary>
      /// Clearing of the variables
      /// </summary>
      protected override void InitializeVars()
      {
         // Not Used
      }
      /// <summary>
      /// Sets the dirty bit state
      /// </summary>
      /// <param name="DirtyBitState">to be set</param>
      internal void SetDirtyBits(Boolean DirtyBitState)
      {
         // Not Used
      }
      /// <summary>
      /// Executes the specified action.
      /// </summary>
      /// <returns>DLS Result Enum</returns>
      public override DLSResultEnum Invoke()
      {

            try
            {
                // This action is always unsupported. Every call throws, and the outer message
                // replaces the inner one.
                throw new Exception("Initiate2GDataCallRelease.Invoke not supported for Selected Platform");
            }
            catch (Exception)
            {
                throw new Exception("Error occurred during Initiate2GDataCallRelease Invoke");
            }
        }
   }
}
