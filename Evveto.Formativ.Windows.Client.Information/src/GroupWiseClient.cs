/*
 * Reports on the locally installed client. The constructor reads the install folder once from the
 * machine-wide App Paths registry entry and records whether the executable exists there. Every
 * property then runs the disposal and licence checks before answering from that cached state, the
 * file, the current user's registry or a window lookup. Version details are read lazily into one
 * shared field. Properties that need the install path throw InvalidOperationException when the
 * executable was not found.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Permissions;
using Evveto.Formativ.Framework;
using Microsoft.Win32;
using Evveto.Formativ.Win32API;


namespace Evveto.Formativ.Windows.Client.Information
{
	#region GroupWiseClient class
	[Guid("E7B06D46-C3AB-4F52-848E-F878015E8291"),]
	public sealed class GroupWiseClient : LicensedFormativDisposable
	{
		#region constructor and destructor
		public GroupWiseClient()	: base()
		{
			// A missing key or missing Path value leaves groupWiseInstalled false and both path
			// fields null, which is why later properties test IsInstalled before touching them.
			RegistryKey oRegKey = Registry.LocalMachine; 
			RegistryKey oRegGWAppPaths = 
				oRegKey.OpenSubKey(
					@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\GrpWise.exe",false);
			if (oRegGWAppPaths != null)
			{
				try
				{
					object oValue = oRegGWAppPaths.GetValue("Path");
					if (oValue != null)
					{
						
						this.groupWiseFolder = oValue.ToString();
						this.groupWiseExecutable = Path.Combine(oValue.ToString(),"grpwise.exe");
									
						FileInfo oFileInfo  = new FileInfo(this.groupWiseExecutable);
					
						this.groupWiseInstalled = oFileInfo.Exists;
					}
				}
				finally
				{
					// Close sits in finally so the key handle is released even if reading or
					// combining the value throws.
					oRegGWAppPaths.Close();
				}
			}
		}



		/// <summary>
		/// The disposed flag makes this run once. The licence is released only on an explicit
		/// dispose, and base.Dispose still runs if releasing it throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				try
				{
					// Dispose managed resources
					if (disposing && this.license != null)
					{
						this.license.Dispose();
						this.license = null;
					}
					this.disposed = true;
				}
				finally
				{
					base.Dispose (disposing);
				}
			}
		}


		#endregion

		#region properties
		/// <summary>
		/// Returns Version information of Groupwise
		/// </summary>
		public FileVersionInfo VersionInformation
		{
			get
			{
				base.CheckDisposed();
				this.CheckLicense();

				// VersionInformationAPLT fills the same field, so whichever of the two is read
				// first does the file read and the other reuses it.
				if (this.mainEXE == null)
				{
					if (!this.IsInstalled)
						throw new InvalidOperationException("GroupWise is not installed");

					this.mainEXE = FileVersionInfo.GetVersionInfo(this.groupWiseExecutable);
				}
				return this.mainEXE;
			}
		}

		/// <summary>
		/// Returns Groupwise Versiondate
		/// </summary>
		public DateTime VersionDate
		{
			get
			{
				base.CheckDisposed();
				this.CheckLicense();

				if (!this.IsInstalled)
					throw new InvalidOperationException("GroupWise is not installed");
	
				// Each call reads the file again, so the date follows later updates of the
				// executable without a new instance.
				FileInfo oFileInfo = new FileInfo(this.groupWiseExecutable);
				return oFileInfo.LastWriteTime;
			}
		}

		/// <summary>
		/// Returns True if Groupwise is installed
		/// </summary>
		public bool IsInstalled
		{
			get
			{
				base.CheckDisposed();
				this.CheckLicense();

				return this.groupWiseInstalled;
			}
		}
		/// <summary>
		/// Returns installation folder of Groupwise
		/// </summary>
		public string InstallationFolder
		{
			get
			{
				base.CheckDisposed();
				this.CheckLicense();

				if (!this.IsInstalled)
					throw new InvalidOperationException("GroupWise is not installed");
	
				// GetFullPath turns the registry text into an absolute path, resolving a relative
				// value against the process's current directory.
				return Path.GetFullPath(this.groupWiseFolder);
			}
		}
		/// <summary>
		/// Checks if Groupwise is running
		/// </summary>
		public bool IsRunning
		{
			get
			{
				base.CheckDisposed();
				this.CheckLicense();

				// FindWindow gives 0 when no top-level window of that class exists, so any nonzero
				// handle counts as running.
				if(NativeMethods.FindWindow(GROUPWISE_CLASS,null)==0)
					return false;
				else
					return true;
			}
		}
		/// <summary>
		/// Returns main window handle of groupwise
		/// </summary>
		public int MainHandle
		{
			get
			{
				base.CheckDisposed();
				this.CheckLicense();

				// Gives 0 when no such window is open. Each read does a fresh lookup, so the value
				// can differ between calls.
				return NativeMethods.FindWindow(GROUPWISE_CLASS,null);
			}
		}
		/// <summary>
		/// Reads the default value of a per-user key and returns an empty string when the key or
		/// value is missing. Unlike the path-based properties, it does not require an installation.
		/// </summary>
		public string InterfaceLanguage
		{
			get
			{
				base.CheckDisposed();
				this.CheckLicense();

				RegistryKey oRegKey = Registry.CurrentUser; 
				RegistryKey oRegGWInterfaceLanguage = 
					oRegKey.OpenSubKey(@"Software\Novell\GroupWise\Interface Language",false);
				if (oRegGWInterfaceLanguage != null)
				{
					try
					{
						object oValue = oRegGWInterfaceLanguage.GetValue(String.Empty);
						if (oValue != null)
						{
							return oValue.ToString();
						}
						return String.Empty;
					}
					finally
					{
						oRegGWInterfaceLanguage.Close();
					}
				}
				return String.Empty;
			}
		}
		/// <summary>
		/// Returns file version
		/// </summary>
		public string VersionInformationAPLT
		{
			get
			{
				base.CheckDisposed();
				this.CheckLicense();

				if (this.mainEXE == null)
				{
					if (!this.IsInstalled)
						throw new InvalidOperationException("GroupWise is not installed");

					this.mainEXE = FileVersionInfo.GetVersionInfo(this.groupWiseExecutable);
				}
				// FileVersion can be null when the executable carries no version resource.
				return this.mainEXE.FileVersion;
			}
		}
		#endregion
		// constants
		private const string GROUPWISE_CLASS = "OFCalView"; // main window class name of groupwise
	
		// member variables
		private bool disposed = false;
		private System.ComponentModel.License license = null;
		/// <summary>
		/// Set only in the constructor, so an installation made after construction is not seen by
		/// this instance.
		/// </summary>
		private bool groupWiseInstalled;
		private string groupWiseFolder;
		private string groupWiseExecutable;
		private FileVersionInfo mainEXE;

	}
	#endregion
}
