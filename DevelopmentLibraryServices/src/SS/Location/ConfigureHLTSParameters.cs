/*
 * Holds settings for a location test setup: an .hsd file path, GNSS and Wi-Fi insertion losses, a
 * testing type, a map type, and whether to sync the positioning app with the emulator. Every
 * setter except MapType raises one shared dirty flag, and Commit hands off to base.Commit only
 * while that flag is set. The constructor clears the flag, so Commit on a fresh object does
 * nothing until a marking setter runs.
 */
using DevelopmentLibraryServices.Instruments;
using Miroria.Drivers.GPSSimulator;
using System;
using System.Windows.Forms;

namespace DevelopmentLibraryServices.SS.Location
{
		public class ConfigureHLTSParameters : BaseConfigurationStep
		{
			[NonSerialized]
			internal DLSMain DLSRef;

			/// <summary>variables representing fields in this class</summary>
			private bool m_HsdFilePath_IsDirty;
			private string m_HsdFilePath;

			public string HsdFilePath
			{
				get { return m_HsdFilePath; }
				set
				{
				  // The comparison is exact and case-sensitive: "track.hsd" is stored, while
				  // "track.HSD" or a path with no extension throws. Null yields a null extension
				  // and throws too.
				  string ext = System.IO.Path.GetExtension(value);

				  if (ext == ".hsd")
					{
						m_HsdFilePath_IsDirty = true;
						m_HsdFilePath = value;
					}
				  else
				  {
					throw new DLSException("Set only '.hsd' File");
				  }
				}
			}

			public float GNSSInsertionLoss
			{
				get { return m_GNSSInsertionLoss; }
				set
				{
					m_HsdFilePath_IsDirty = true;
					m_GNSSInsertionLoss = value;

				}
			}

			public float WiFiInsertionLoss
			{
				get { return m_WiFiInsertionLoss; }
				set
				{
					m_HsdFilePath_IsDirty = true;
					m_WiFiInsertionLoss = value;

				}
			}
			public enum GNSSTestingTypeEnum
			{
				StandaloneGNSS = 0,
				AGNSS = 1,
				OTDOA = 2
			}
			public GNSSTestingTypeEnum GNSSTestingType
			{
				get { return m_GNSSTestingType; }
				set
				{
					m_HsdFilePath_IsDirty = true;
					m_GNSSTestingType = value;
				}
			}
			public enum MAPTYPE
			{
				OFFLINE = 0,
				ONLINE = 1
			}

			/// <summary>
			/// Changing only this does not mark the object dirty, so Commit will not run the base
			/// step for a map type change by itself.
			/// </summary>
			public MAPTYPE MapType
			{
				get { return m_MapType; }
				set
				{
					m_MapType = value;
				}
			}
			public bool SyncPosAPPWithRPSEmulator
			{
				get { return m_SyncPosAPPWithRPSEmulator; }
				set
				{
                    m_SyncPosAPPWithRPSEmulator = value;
                    m_HsdFilePath_IsDirty = true; //need to configure SyncPosAPPWithRPSEmulator during Commit
				}
			}
		
			public ConfigureHLTSParameters(DLSMain instance)
			{
				DLSRef = instance;
				InitializeVars();
				SetDirtyBits(false);
			}

			protected override void InitializeVars()
			{
				m_HsdFilePath = "";
				m_GNSSInsertionLoss = 0.0f;	
                m_WiFiInsertionLoss = 0.0f;
				m_GNSSTestingType = GNSSTestingTypeEnum.StandaloneGNSS;
				m_MapType = MAPTYPE.OFFLINE;  
                m_SyncPosAPPWithRPSEmulator = false;
			}
			internal void SetDirtyBits(bool DirtyBitState)
			{
				m_HsdFilePath_IsDirty = DirtyBitState;
			}

			public override DLSResultEnum Commit()
		{
			DLSResultEnum result = DLSResultEnum.DLS_ERROR;

			if (m_HsdFilePath_IsDirty)
			{
				//Call base commit to take care of IsEmulatedOnly functions.
				base.Commit();
			}
			//Success
			result = DLSResultEnum.DLS_SUCCESS;
			// DLS_SUCCESS is returned whether or not the base step ran, and base.Commit's result
			// is not examined.
			return result;
		}

			/// <summary>
			/// HsdFilePath is assigned first, so a wrong extension throws before any other field
			/// changes. Any call that passes that check marks the object dirty through the other
			/// setters.
			/// </summary>
			public DLSResultEnum Commit(string HsdFilePath,float GNSSInsertionLoss, float WiFiInsertionLoss, GNSSTestingTypeEnum TestingType,MAPTYPE maptype,bool SyncPosAPPWithRPSEmulator)
			{
				this.HsdFilePath = HsdFilePath;
				this.GNSSInsertionLoss = GNSSInsertionLoss;
				this.WiFiInsertionLoss = WiFiInsertionLoss;
				this.GNSSTestingType = TestingType;
				this.MapType = maptype;
                this.SyncPosAPPWithRPSEmulator = SyncPosAPPWithRPSEmulator;
				return Commit();
			}
			private float m_GNSSInsertionLoss;

			private float m_WiFiInsertionLoss;

			private GNSSTestingTypeEnum m_GNSSTestingType;

			private MAPTYPE m_MapType;

            private bool m_SyncPosAPPWithRPSEmulator;

		}
}
