/*
 * Looks up synchronized elements by remote or local path. It can also list the children under a
 * remote parent and all known remote paths.
 */
using System.Collections.Generic;
using RalvoRix.Paths;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements
{
	public interface IElementsCache
	{
		bool TryGetElementData(IBardVisualRemotePath remotePathToElement,
			out ISynchronizedElement elementInDB);

		bool TryGetElementData(IBardLocalPath localPathToElement,
			out ISynchronizedElement elementInDB);

		/// <summary>
		/// Returns a sequence rather than a bool, unlike the two TryGetElementData lookups.
		/// </summary>
		IEnumerable<ISynchronizedElement> TryGetChildElements(IBardVisualRemotePath parentPath);

		IEnumerable<IBardVisualRemotePath> GetRemotePaths();
	}
}
