/*
 * Supplies WPF BitmapSource icons for paths, drives and special folders through one shared
 * instance. Fixed shell icons are pulled from shell32.dll by index and kept per size in two lazily
 * filled CommonIcons sets, small and large. File icons come from IconsHelper: files with an
 * extension in _notCacheableExtensions are looked up per file on every call, and others per
 * extension through an LRU cache. Paths that are null, SMB, FTP, missing or without an extension
 * get the closed-folder icon.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using Utils.Collections;

namespace selriFen.WPF_VIEW.Helpers.Icons
{
	public class IconCache
	{
		#region Private Members

		/// <summary>
		/// Icon indexes into shell32.dll, passed to ExtractIconEx.
		/// </summary>
		private const int _desktopIconNo = 34;
		private const int _myComputerIconNo = 15;
		private const int _myDocumentsIconNo = 126;
		private const int _floppyDriveIconNo = 6;
		private const int _removableDriveIconNo = 7;
		private const int _fixedDriveIconNo = 8;
		private const int _networkDriveIconNo = 9;
		private const int _unavaliableNetworkDriveIconNo = 10;
		private const int _cdDriveIconNo = 11;
		private const int _ramDriveIconNo = 12;
		private const int _closedFolderIconNo = 4;
		/// <summary>
		/// Capacity given to the extension-keyed LRU cache.
		/// </summary>
		private const int ICONS_CACHE_MAX = 256;
		/// <summary>
		/// Created once at type initialisation; the constructor is private, so Instance is the only
		/// way to reach it.
		/// </summary>
		private static readonly IconCache _instance = new IconCache();


		public static IconCache Instance
		{
			get { return _instance; }
		}


		/// <summary>
		/// Full path of shell32.dll in the system directory, the source of every CommonIcons image.
		/// </summary>
		readonly string DLLPath = Path.Combine(Environment.SystemDirectory, "shell32.dll");

		/// <summary>
		/// One set per icon size. Each property extracts its icon on first read and keeps it, and a
		/// setter replaces the stored image.
		/// </summary>
		public class CommonIcons
		{
			private readonly IconCache _iconCache;
			private readonly ShellIconSize _size;


			public CommonIcons(IconCache iconCache, ShellIconSize size)
			{
				_iconCache = iconCache;
				_size = size;
			}

			private BitmapSource ExtractShell32Icon(int iconIndex, ShellIconSize size) { return _iconCache.ExtractShell32Icon(iconIndex, size); }

			private BitmapSource _closedFolderIcon;

			public BitmapSource ClosedFolderIcon
			{
				get
				{
					if (_closedFolderIcon == null)
						_closedFolderIcon = ExtractShell32Icon(_closedFolderIconNo, _size);
					return _closedFolderIcon;
				}
				set { _closedFolderIcon = value; }
			}

			private BitmapSource _fixedDriveIcon;

			public BitmapSource FixedDriveIcon
			{
				get
				{
					if (_fixedDriveIcon == null)
						_fixedDriveIcon = ExtractShell32Icon(_fixedDriveIconNo, _size);
					return _fixedDriveIcon;
				}
				set { _fixedDriveIcon = value; }
			}

			private BitmapSource _networkDriveIcon;

			public BitmapSource NetworkDriveIcon
			{
				get
				{
					if (_networkDriveIcon == null)
						_networkDriveIcon = ExtractShell32Icon(_networkDriveIconNo, _size);
					return _networkDriveIcon;
				}
				set { _networkDriveIcon = value; }
			}

			private BitmapSource _unavaliableNetworkDriveIcon;

			public BitmapSource UnavaliableNetworkDriveIcon
			{
				get
				{
					// Same lazy load as the other properties, written with ??: the assignment
					// inside runs only while the field is null.
					return
						_unavaliableNetworkDriveIcon ??
						(_unavaliableNetworkDriveIcon = ExtractShell32Icon(_unavaliableNetworkDriveIconNo, _size));
				}
				set { _unavaliableNetworkDriveIcon = value; }
			}

			private BitmapSource _removableDriveIcon;

			public BitmapSource RemovableDriveIcon
			{
				get
				{
					if (_removableDriveIcon == null)
						_removableDriveIcon = ExtractShell32Icon(_removableDriveIconNo, _size);
					return _removableDriveIcon;
				}
				set { _removableDriveIcon = value; }
			}

			private BitmapSource _cdDriveIcon;

			public BitmapSource CdDriveIcon
			{
				get
				{
					if (_cdDriveIcon == null)
						_cdDriveIcon = ExtractShell32Icon(_cdDriveIconNo, _size);
					return _cdDriveIcon;
				}
				set { _cdDriveIcon = value; }
			}

			private BitmapSource _floppyDriveIcon;

			public BitmapSource FloppyDriveIcon
			{
				get
				{
					if (_floppyDriveIcon == null)
						_floppyDriveIcon = ExtractShell32Icon(_floppyDriveIconNo, _size);
					return _floppyDriveIcon;
				}
				set { _floppyDriveIcon = value; }
			}

			private BitmapSource _ramDriveIcon;

			public BitmapSource RamDriveIcon
			{
				get
				{
					if (_ramDriveIcon == null)
						_ramDriveIcon = ExtractShell32Icon(_ramDriveIconNo, _size);
					return _ramDriveIcon;
				}
				set { _ramDriveIcon = value; }
			}

			private BitmapSource _desktopIcon;
			private BitmapSource _myComputerIcon;
			private BitmapSource _myDocumentsIcon;

			public BitmapSource DesktopIcon
			{
				get
				{
					if (_desktopIcon == null)
						_desktopIcon = ExtractShell32Icon(_desktopIconNo, _size);
					return _desktopIcon;
				}
				set { _desktopIcon = value; }
			}

			public BitmapSource MyComputerIcon
			{
				get
				{
					if (_myComputerIcon == null)
						_myComputerIcon = ExtractShell32Icon(_myComputerIconNo, _size);
					return _myComputerIcon;
				}
				set => _myComputerIcon = value;
			}

			public BitmapSource MyDocumentsIcon
			{
				get
				{
					if (_myDocumentsIcon == null)
						_myDocumentsIcon = ExtractShell32Icon(_myDocumentsIconNo, _size);
					return _myDocumentsIcon;
				}
				set => _myDocumentsIcon = value;
			}
		}

		readonly Dictionary<ShellIconSize, CommonIcons> _commonIcons = new Dictionary<ShellIconSize, CommonIcons>();
		readonly Dictionary<int, BitmapSource> _bitmapCache = new Dictionary<int, BitmapSource>();
		readonly LRUCache<string, BitmapSource> _cache = new LRUCache<string, BitmapSource>(ICONS_CACHE_MAX);


		/// <summary>
		/// Files with these lowercase extensions are looked up by full path on every call instead
		/// of through _cache.
		/// </summary>
		readonly string[] _notCacheableExtensions = { ".exe", ".ico", ".lnk" };

		#endregion Private Members

		/// <summary>
		/// Both sizes are added up front, so every _commonIcons lookup for SmallIcon or LargeIcon
		/// finds a set; any other size throws KeyNotFoundException.
		/// </summary>
		private IconCache()
		{
			// Create common icons
			var smallIcons = new CommonIcons(this, ShellIconSize.SmallIcon);
			_commonIcons.Add(ShellIconSize.SmallIcon, smallIcons);

			CommonIcons largeIcons = new CommonIcons(this, ShellIconSize.LargeIcon);
			_commonIcons.Add(ShellIconSize.LargeIcon, largeIcons);
		}


		/// <summary>
		/// Asks ExtractIconEx for one large and one small icon at iconIndex, converts the one that
		/// matches size, then destroys both handles.
		/// </summary>
		private BitmapSource ExtractShell32Icon(int iconIndex, ShellIconSize size)
		{
			var smallIcons = new IntPtr[1];
			var largeIcons = new IntPtr[1];

			NativeMethods.ExtractIconEx(DLLPath, iconIndex, largeIcons, smallIcons, 1);

			IntPtr handle;
			// Only SmallIcon and LargeIcon are handled; other sizes throw
			// ArgumentOutOfRangeException.
			switch (size)
			{
				case ShellIconSize.SmallIcon:
					handle = smallIcons[0];
					break;
				case ShellIconSize.LargeIcon:
					handle = largeIcons[0];
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(size));
			}

			// The conversion runs before DestroyIcon below, while the handle is still valid.
			System.Drawing.Icon ico = System.Drawing.Icon.FromHandle(handle);
			BitmapSource iconBitmap = IconsHelper.IconToBitmapSource(ico);

			// properly clean up system resources allocated
			if (smallIcons[0] != IntPtr.Zero)
				NativeMethods.DestroyIcon(smallIcons[0]);
			if (largeIcons[0] != IntPtr.Zero)
				NativeMethods.DestroyIcon(largeIcons[0]);

			return iconBitmap;
		}


		/// <summary>
		/// Closed-folder icon of the given size, loaded on first use.
		/// </summary>
		public BitmapSource GetDirectoryIcon(ShellIconSize size)
		{
			return _commonIcons[size].ClosedFolderIcon;
		}


		/// <summary>
		/// Shortcut for the small size.
		/// </summary>
		public BitmapSource GetFileIcon(IBardLocalPath path)
		{
			return GetFileIcon(path, ShellIconSize.SmallIcon);
		}


		/// <summary>
		/// Returns the folder icon for null, SmbLocalPath and FtpLocalPath without touching the
		/// file system; otherwise it checks the path first as a directory, then as a file.
		/// </summary>
		public BitmapSource GetFileIcon(IBardLocalPath path, ShellIconSize size)
		{
			if (path == null || path is SmbLocalPath || path is FtpLocalPath)
			{
				return GetDirectoryIcon(size);
			}

			if (Directory.Exists(path.FullPath))
			{
				DirectoryInfo dirInfo = new DirectoryInfo(path.FullPath);
				// A root is recognised by its full name being equal to its root's. For example,
				// C:\ goes to GetDriveIcon with drive C, while C:\Temp gets the folder icon.
				if (dirInfo.Root.FullName == dirInfo.FullName)
				{
					// A UNC share root has no drive letter, so it gets the network drive icon.
					if (dirInfo.FullName.StartsWith(@"\\"))
						return _commonIcons[size].NetworkDriveIcon;
					// The drive is built from the first character only.
					DriveInfo drive = new DriveInfo(dirInfo.FullName[0].ToString());
					return GetDriveIcon(drive, size);
				}
				else
				{
					return GetDirectoryIcon(size);
				}
			}

			if (File.Exists(path.FullPath))
			{
				// Lowercasing lets the extension match _notCacheableExtensions and makes the cache
				// key case-insensitive.
				string ext = path.GetExtension().ToLower();

				// An existing file with no extension gets the folder icon.
				if (ext == null || ext == string.Empty)
				{
					return GetDirectoryIcon(size);
				}

				if (_notCacheableExtensions.Contains(ext))
				{
					return GetFileIconNC(path.FullPath, size);
				}

				return GetIconForExtension(ext, size);
			}

			// A path that is neither an existing directory nor an existing file gets the folder
			// icon.
			return GetDirectoryIcon(size);
		}


		/// <summary>
		/// Not cached: fetches the icon for this exact file from IconsHelper on each call, and
		/// returns null when IconsHelper returns none.
		/// </summary>
		private BitmapSource GetFileIconNC(string path, ShellIconSize size)
		{
			System.Drawing.Icon ico = IconsHelper.GetIconForFile(path, size);
			BitmapSource iconBitmap = null;
			if (ico != null)
			{
				iconBitmap = IconsHelper.IconToBitmapSource(ico);
			}

			return iconBitmap;
		}


		/// <summary>
		/// Gets the icon for extension.
		/// </summary>
		/// <param name="extension">The extension.</param>
		/// <param name="size">The size.</param>
		public BitmapSource GetIconForExtension(string extension, ShellIconSize size)
		{
			// The cache key is the extension alone. A miss loads through GetIconForExtensionNC and
			// stores the result only when it is not null, so a failed lookup is tried again next
			// time.
			BitmapSource iconBitmap = _cache.Get(extension);
			if (iconBitmap == null)
			{
				iconBitmap = GetIconForExtensionNC(extension, size);
				if (iconBitmap != null)
				{
					_cache.Add(extension, iconBitmap);
				}
			}
			return iconBitmap;
		}


		private BitmapSource GetIconForExtensionNC(string extension, ShellIconSize size)
		{
			System.Drawing.Icon ico = IconsHelper.GetIconForExtension(extension, size);
			BitmapSource iconBitmap = null;
			if (ico != null)
			{
				iconBitmap = IconsHelper.IconToBitmapSource(ico);
			}

			return iconBitmap;
		}


		/// <summary>
		/// Gets the icon for the Desktop or My Computer
		/// </summary>
		/// <param name="specialFolder">The special folder.</param>
		internal BitmapSource GetSpecialFolderIcon(Environment.SpecialFolder specialFolder)
		{
			// Always uses the small set. Desktop and DesktopDirectory share one icon, and any
			// other folder gets the closed-folder icon.
			switch (specialFolder)
			{
				case Environment.SpecialFolder.MyComputer:
					return _commonIcons[ShellIconSize.SmallIcon].MyComputerIcon;
				case Environment.SpecialFolder.Personal:
					return _commonIcons[ShellIconSize.SmallIcon].MyDocumentsIcon;
				case Environment.SpecialFolder.Desktop:
					return _commonIcons[ShellIconSize.SmallIcon].DesktopIcon;
				case Environment.SpecialFolder.DesktopDirectory:
					return _commonIcons[ShellIconSize.SmallIcon].DesktopIcon;
				default:
					return _commonIcons[ShellIconSize.SmallIcon].ClosedFolderIcon;
			}
		}


		/// <summary>
		/// Gets the icon for a drive.
		/// </summary>
		/// <param name="drive">The drive.</param>
		/// <param name="size">The size.</param>
		internal BitmapSource GetDriveIcon(DriveInfo drive, ShellIconSize size)
		{
			// For example, a network drive that is not ready gets the unavailable icon. A
			// removable drive named A:\ gets the floppy icon and other removable drives get the
			// removable one, while unlisted types get the fixed-drive icon.
			switch (drive.DriveType)
			{
				case DriveType.Network:
					if (drive.IsReady)
						return _commonIcons[size].NetworkDriveIcon;
					else
						return _commonIcons[size].UnavaliableNetworkDriveIcon;
				case DriveType.CDRom:
					return _commonIcons[size].CdDriveIcon;
				case DriveType.Fixed:
					return _commonIcons[size].FixedDriveIcon;
				case DriveType.Removable:
					if (drive.Name == @"A:\")
						return _commonIcons[size].FloppyDriveIcon;
					else
						return _commonIcons[size].RemovableDriveIcon;
				case DriveType.Ram:
					return _commonIcons[size].RamDriveIcon;
				default:
					return _commonIcons[size].FixedDriveIcon;
			}
		}

		/// <summary>
		/// Clear the cache.
		/// </summary>
		public void Clear()
		{
			// The keys are copied first because removing from a Dictionary while enumerating its
			// Keys throws.
			List<int> toRemove = new List<int>(_bitmapCache.Keys);
			foreach (int key in toRemove)
			{
				_bitmapCache.Remove(key);
			}
		}
	}
}
