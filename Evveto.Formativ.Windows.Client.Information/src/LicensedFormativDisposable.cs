/*
 * Base of the licensed components: it tracks disposal, and its licence check asks
 * System.ComponentModel.LicenseManager for a licence through the provider named on this class.
 */
using System;
using System.ComponentModel;

namespace Evveto.Formativ.Framework
{
	[LicenseProvider(typeof(LicFileLicenseProvider))]
	public abstract class LicensedFormativDisposable : IDisposable
	{
		private bool disposed = false;

		~LicensedFormativDisposable()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			this.disposed = true;
		}

		protected void CheckDisposed()
		{
			if (this.disposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		/// <summary>
		/// Throws LicenseException when the provider grants no licence. The provider attribute is not
		/// inherited, so the licence is asked for this class, where the attribute stands.
		/// </summary>
		protected void CheckLicense()
		{
			LicenseManager.Validate(typeof(LicensedFormativDisposable), this).Dispose();
		}
	}
}
