using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CrashRecovery;
using CrashRecovery.Exceptions;
using CymeVel.DatabaseCommon;
using JalraNia.CrashRecovery;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using Xunit;

namespace Tests.CrashRecovery
{
    [Serializable]
    public sealed class TestRecoveryInfo : ICrashRecoveryInfo
    {
        public string Payload;
        public BehaviourAfterRecovery Behaviour;
        [NonSerialized] public int Recovered;
        [NonSerialized] public bool ThrowNoFactory;

        public BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle)
        {
            Recovered++;
            if (ThrowNoFactory) throw new NoFactoryException("no factory", this);
            return Behaviour;
        }

        public void Dispose() { }
    }

    public sealed class TestRecoveryFactory : ICrashRecoveryFactory
    {
        public readonly List<ICrashRecoveryInfo> Initialized = new List<ICrashRecoveryInfo>();

        public bool CanHandleType(Type t) { return t == typeof(TestRecoveryInfo); }

        public void Initialize(ICrashRecoveryInfo crashRecoveryInfo) { Initialized.Add(crashRecoveryInfo); }
    }

    public class CrashRecoveryTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "cr_" + Guid.NewGuid().ToString("N") + ".db");

        public void Dispose()
        {
            File.Delete(_path);
        }

        private CrashRecoveryManager NewManager()
        {
            return new CrashRecoveryManager(new LocalDatabaseCreationHandle(new LockableDatabase(), _path, 0), null);
        }

        [Fact]
        public void RegisteredRecordSurvivesAndIsRecoveredThroughItsFactory()
        {
            using (var manager = NewManager())
            {
                manager.RegisterFactory(new TestRecoveryFactory());
                manager.Register(new TestRecoveryInfo { Payload = "done", Behaviour = BehaviourAfterRecovery.RemoveCompletely });
                manager.Register(new TestRecoveryInfo { Payload = "kept", Behaviour = BehaviourAfterRecovery.KeepInfoInDatabase });
            }

            using (var manager = NewManager())
            {
                var factory = new TestRecoveryFactory();
                manager.RegisterFactory(factory);
                manager.Load();
                Assert.Equal(new[] { "done", "kept" }, factory.Initialized.Cast<TestRecoveryInfo>().Select(i => i.Payload));

                // Draw cycles leave records without a cycle attribute alone.
                manager.DoRecovery(CrashRecoveryCycleType.Draw);
                Assert.All(factory.Initialized.Cast<TestRecoveryInfo>(), i => Assert.Equal(0, i.Recovered));

                bool finished = false;
                manager.CrashRecoveryFinished += (s, e) => finished = true;
                manager.DoRecovery(CrashRecoveryCycleType.Full);
                Assert.True(finished);
                Assert.All(factory.Initialized.Cast<TestRecoveryInfo>(), i => Assert.Equal(1, i.Recovered));
                Assert.Equal(new[] { "kept" }, manager.GetInfoCollection().Select(p => ((TestRecoveryInfo)p.Key).Payload));

                // The kept record stays in memory and is recovered again in the next cycle.
                manager.DoRecovery(CrashRecoveryCycleType.Full);
                Assert.Equal(2, ((TestRecoveryInfo)factory.Initialized[1]).Recovered);
            }
        }

        [Fact]
        public void RecordWithoutFactoryRaisesNoFactoryException()
        {
            using (var manager = NewManager())
            {
                var info = new TestRecoveryInfo { Payload = "orphan" };
                var e = Assert.Throws<NoFactoryException>(() => manager.Register(info));
                Assert.Same(info, e.Info);

                // The handle removes the stored record.
                manager.RegisterFactory(new TestRecoveryFactory());
                var handle = manager.Register(new TestRecoveryInfo { Payload = "removed" });
                handle.Remove();
                Assert.Equal(new[] { "orphan" }, manager.GetInfoCollection().Select(p => ((TestRecoveryInfo)p.Key).Payload));
            }
        }

        [Fact]
        public void NoFactoryExceptionDuringRecoveryStillEndsTheCycle()
        {
            using (var manager = NewManager())
            {
                manager.RegisterFactory(new TestRecoveryFactory());
                manager.Register(new TestRecoveryInfo { Payload = "done", Behaviour = BehaviourAfterRecovery.RemoveCompletely }, true);
                manager.Register(new TestRecoveryInfo { Payload = "broken", ThrowNoFactory = true }, true);

                Assert.Throws<NoFactoryException>(() => manager.DoRecovery(CrashRecoveryCycleType.Full));
                Assert.False(manager.IsRecovering);
                Assert.Equal(new[] { "broken" }, manager.GetInfoCollection().Select(p => ((TestRecoveryInfo)p.Key).Payload));
            }
        }
    }
}
