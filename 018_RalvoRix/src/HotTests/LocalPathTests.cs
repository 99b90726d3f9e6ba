/*
 * Checks that wrapping a forward-slash drive path or an ftp URL and casting the result to
 * FtpLocalPath throws ArgumentException. It then checks FullPath, GetFileName, GetParent and
 * Combine on drive-root paths.
 */
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using Utils.HotTesting;

namespace RalvoRix.HotTests
{
    public class LocalPathTests : HotTest
    {
        protected override void RunInternal(HotTestManager ctx)
        {
            base.AssertException<System.ArgumentException>(delegate { var x = (FtpLocalPath)IBardLocalPath.Wrap(@"c:/test/text.mp3"); });
            base.AssertException<System.ArgumentException>(delegate { var x = (FtpLocalPath)IBardLocalPath.Wrap(@"ftp://www.ftp.com/test/text.mp3"); });

            base.AssertEquals(IBardLocalPath.Wrap(@"F:\").FullPath, @"F:\");
            base.AssertEquals(IBardLocalPath.Wrap(@"F:\").FullPath, @"F:\");
            base.AssertEquals(IBardLocalPath.Wrap(@"F:\test\").FullPath, @"F:\test\");
            base.AssertEquals(IBardLocalPath.Wrap(@"F:\test\").GetFileName(), "test");
            base.AssertEquals(IBardLocalPath.Wrap(@"F:\text.mp3").GetFileName(), "text.mp3");
            // A bare root has no elements, so both GetFileName and GetParent give null.
            base.AssertEquals(IBardLocalPath.Wrap(@"F:\").GetFileName(), null);

            base.AssertEquals(IBardLocalPath.Wrap(@"F:\").GetParent(), null);
            base.AssertEquals(IBardLocalPath.Wrap("F:\\").GetParent(), null);

            // Combine on a root appends one element with no trailing separator, and the parent
            // rebuilds to the bare root, which keeps its own separator.
            base.AssertEquals(IBardLocalPath.Wrap(@"F:\").Combine("test").GetParent().FullPath, @"F:\");
            base.AssertEquals(IBardLocalPath.Wrap(@"F:\").Combine("test").FullPath, @"F:\test");
        }
    }
}
