using System;
using System.Threading;
using IBardCore.CacheStructures;
using Xunit;

namespace Tests.OnlineBackupCache
{
    /// <summary>
    /// OnlineBackupFeed serves the account, URLs, groups, subusers and profile through 024's timed
    /// cache item (compiled in 019).
    /// </summary>
    public class OnlineBackupCacheTests
    {
        [Fact]
        public void SecondReadComesFromTheCacheUntilTheItemExpires()
        {
            int fetches = 0;
            var item = new BaseCacheItem<string>(300, () => "value " + ++fetches);
            Assert.Equal("value 1", item.Value);
            Assert.Equal("value 1", item.Value);
            Assert.Equal(1, fetches);

            Thread.Sleep(450);
            Assert.Equal("value 2", item.Value);
            Assert.Equal(2, fetches);

            item.ClearCache();
            Assert.Equal("value 3", item.Value);
            // long.MaxValue (the feed's account cache) never expires.
            var account = new BaseCacheItem<string>(long.MaxValue, () => "account " + ++fetches);
            Assert.Equal("account 4", account.Value);
            Thread.Sleep(50);
            Assert.Equal("account 4", account.Value);
        }

        [Fact]
        public void FailedRefreshKeepsTheOldCopyButFirstFailureThrows()
        {
            bool fail = false;
            var item = new BaseCacheItem<string>(1, () => fail ? throw new InvalidOperationException("down") : "urls");
            Assert.Equal("urls", item.Value);
            fail = true;
            Thread.Sleep(20);
            Assert.Equal("urls", item.Value);

            var empty = new BaseCacheItem<string>(1, () => throw new InvalidOperationException("down"));
            Assert.Throws<InvalidOperationException>(() => empty.Value);
        }
    }
}
