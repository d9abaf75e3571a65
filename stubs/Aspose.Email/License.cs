// Stand-in for Aspose.Email (a paid library that no registry serves): its licence check.
using System;
using System.IO;

namespace Aspose.Email {
	public class License {
		/// <summary>
		/// No licence is ever accepted, so the library stays unlicensed.
		/// </summary>
		public void SetLicense(Stream stream) {
			throw new InvalidOperationException("The licence is not valid.");
		}
	}
}
