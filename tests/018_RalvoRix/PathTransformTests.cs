using System;
using System.IO;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using Xunit;

namespace Tests.PathTransform
{
    /// <summary>
    /// Local roots are FTP paths here: drive-letter and UNC paths are Windows paths, which Mono on
    /// Linux does not take as rooted.
    /// </summary>
    public class PathTransformTests
    {
        private static readonly IBardVisualRemotePath RemoteRoot = IBardVisualRemotePath.Wrap("galraRix://?udir/backup");
        private static readonly IBardLocalPath LocalRoot = IBardLocalPath.Wrap("ftp://host/data");

        [Fact]
        public void Local_descendant_maps_below_the_remote_root_and_back()
        {
            IBardLocalPath local = IBardLocalPath.Wrap(" ftp://host/data/a/b.txt ");

            IBardVisualRemotePath remote = PathUtils.TransformDescendants(RemoteRoot, LocalRoot, local);
            Assert.Equal("galraRix://?udir/backup/a/b.txt", remote.FullPath);

            IBardLocalPath back = PathUtils.TransformDescendants(LocalRoot, RemoteRoot, remote);
            Assert.Equal("ftp://host/data/a/b.txt", back.FullPath);
            Assert.Equal(local, back);
        }

        [Fact]
        public void Roots_map_to_each_other()
        {
            Assert.Equal(RemoteRoot, PathUtils.TransformDescendants(RemoteRoot, LocalRoot, LocalRoot));
            Assert.Equal(LocalRoot, PathUtils.TransformDescendants(LocalRoot, RemoteRoot, RemoteRoot));
        }

        [Fact]
        public void Local_ancestry_ignores_case_remote_ancestry_does_not()
        {
            IBardVisualRemotePath remote = PathUtils.TransformDescendants(RemoteRoot, LocalRoot, IBardLocalPath.Wrap("ftp://HOST/Data/x"));
            Assert.Equal("galraRix://?udir/backup/x", remote.FullPath);

            Assert.Throws<Exception>(() =>
                PathUtils.TransformDescendants(LocalRoot, RemoteRoot, IBardVisualRemotePath.Wrap("galraRix://?udir/Backup/x")));
        }

        [Fact]
        public void Paths_outside_the_roots_are_refused()
        {
            Assert.Throws<InvalidOperationException>(() =>
                PathUtils.TransformDescendants(RemoteRoot, LocalRoot, IBardLocalPath.Wrap("ftp://host/database/x")));
            Assert.Throws<Exception>(() =>
                PathUtils.TransformDescendants(LocalRoot, RemoteRoot, IBardVisualRemotePath.Wrap("galraRix://?udir/other/x")));
        }

        [Fact]
        public void Rooted_path_of_this_machine_wraps_as_mounted_and_round_trips()
        {
            // "/tmp/root" on Linux: the temp folder of 011, a root of 016, a path 021 stores as text.
            string folder = Path.Combine(Path.GetTempPath(), "root");
            IBardLocalPath local = IBardLocalPath.Wrap(folder);
            Assert.IsType<MountedLocalPath>(local);
            Assert.Equal(local, IBardLocalPath.Wrap(local.FullPath));
            Assert.Equal(Path.GetPathRoot(folder), local.GetRoot().FullPath);

            IBardLocalPath file = local.Combine("a").Combine("b.txt");
            Assert.Equal(Path.Combine(folder, "a", "b.txt"), file.FullPath);
            Assert.Equal(local, file.GetParent().GetParent());
            Assert.True(local.IsAncestorOf(file));

            IBardVisualRemotePath remote = PathUtils.TransformDescendants(RemoteRoot, local, file);
            Assert.Equal("galraRix://?udir/backup/a/b.txt", remote.FullPath);
            Assert.Equal(file, PathUtils.TransformDescendants(local, RemoteRoot, remote));
        }

        [Fact]
        public void Remote_top_folder_becomes_the_user_folder()
        {
            // A plain first segment is the user's own tree ("?udir"), so it maps like ?udir does.
            IBardVisualRemotePath remote = IBardVisualRemotePath.Wrap("galraRix://home/backup/x");
            Assert.Equal("galraRix://?udir/backup/x", remote.FullPath);
            Assert.Equal("ftp://host/data/x", PathUtils.TransformDescendants(LocalRoot, RemoteRoot, remote).FullPath);
        }
    }
}
