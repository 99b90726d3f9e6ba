/*
 * Pairs an old and a new remote path with a text value and a database subtree handle. Only the two
 * paths take part in equality, and both Equals and == go through one comparer built on first use.
 */
using RalvoRix.Paths;
using JalraNia.HighLevelLogic.SynchronizationDatabaseWrapper;
using System;
using Utils;
namespace JalraNia.HighLevelLogic
{
	[Serializable]
	public class ChangedLocalizationPair : IEquatable<ChangedLocalizationPair>
	{
		private IBardVisualRemotePath _oldLocalizationPath;

		private IBardVisualRemotePath _newLocalizationPath;

		private string _defaultNewLocalizationCellText;

		private ISynchronizationDatabaseSubtreeHandle _subtreeHandle;

		/// <summary>
		/// Created on the first Equals call and then shared by every instance.
		/// </summary>
		private static EqualityHelper<ChangedLocalizationPair>.EqualityHelperComparer<ChangedLocalizationPair> _equalsComparer;

		/// <summary>
		/// Leaves every field null; OldLocalizationPath must be set before hashing.
		/// </summary>
		public ChangedLocalizationPair()
		{
		}

		/// <summary>
		/// A synchronization root whose subtree is locked under the given handle while it moves.
		/// </summary>
		public ChangedLocalizationPair(IBardVisualRemotePath oldLocalizationPath, ISynchronizationDatabaseSubtreeHandle subtreeHandle)
		{
			this._oldLocalizationPath = oldLocalizationPath;
			this._subtreeHandle = subtreeHandle;
		}

		public IBardVisualRemotePath OldLocalizationPath
		{
			get
			{
				return this._oldLocalizationPath;
			}
			set
			{
				this._oldLocalizationPath = value;
			}
		}

		public IBardVisualRemotePath NewLocalizationPath
		{
			get
			{
				return this._newLocalizationPath;
			}
			set
			{
				this._newLocalizationPath = value;
			}
		}

		public string DefaultNewLocalizationCellText
		{
			get
			{
				return this._defaultNewLocalizationCellText;
			}
			set
			{
				this._defaultNewLocalizationCellText = value;
			}
		}

		public ISynchronizationDatabaseSubtreeHandle SubtreeHandle
		{
			get
			{
				return this._subtreeHandle;
			}
			set
			{
				this._subtreeHandle = value;
			}
		}

		/// <summary>
		/// Hashes the old path's FullPath plus only whether a new path is set, and throws
		/// NullReferenceException when OldLocalizationPath is null. Pairs that are equal hold the
		/// same path objects, so they share the FullPath and the null-ness, and therefore the hash.
		/// </summary>
		public override int GetHashCode()
		{
			return EqualityHelper<ChangedLocalizationPair>.GetHashCode(new object[]
			{
				this.OldLocalizationPath.FullPath,
				this.NewLocalizationPath != null
			});
		}

		public override bool Equals(object otherObj)
		{
			return this.Equals(otherObj as ChangedLocalizationPair);
		}

		public bool Equals(ChangedLocalizationPair other)
		{
			if (ChangedLocalizationPair._equalsComparer == null)
			{
				ChangedLocalizationPair._equalsComparer = new EqualityHelper<ChangedLocalizationPair>.EqualityHelperComparer<ChangedLocalizationPair>(delegate(ChangedLocalizationPair p1, ChangedLocalizationPair p2)
				{
					// The paths are interface-typed, so == here compares references: two distinct
					// path objects with the same FullPath are unequal.
					return p1.NewLocalizationPath == p2.NewLocalizationPath && p1.OldLocalizationPath == p2.OldLocalizationPath;
				});
			}
			return EqualityHelper<ChangedLocalizationPair>.Equals(this, other, ChangedLocalizationPair._equalsComparer);
		}

		/// <summary>
		/// With p1 null, the result is true only when p2 is also null, so null == null is true and
		/// null == pair is false; otherwise Equals decides.
		/// </summary>
		public static bool operator ==(ChangedLocalizationPair p1, ChangedLocalizationPair p2)
		{
			if (!object.ReferenceEquals(p1, null))
			{
				return p1.Equals(p2);
			}
			return object.ReferenceEquals(p2, null);
		}

		public static bool operator !=(ChangedLocalizationPair p1, ChangedLocalizationPair p2)
		{
			return !(p1 == p2);
		}
	}
}
