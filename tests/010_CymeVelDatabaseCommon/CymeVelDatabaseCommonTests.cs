using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using CymeVel.DatabaseCommon;
using CymeVel.DatabaseCommon.Schedule;
using DatabaseCommonTools;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using Xunit;
using ScheduleRule = CymeVel.DatabaseCommon.Schedule.Schedule;

namespace Tests.CymeVelDatabaseCommon
{
    public class CymeVelDatabaseCommonTests
    {
        [Fact]
        public void LockLetsOneWriterInAtATimeAndRefusesAnInvalidRelease()
        {
            var database = new LockableDatabase();
            var order = new List<string>();
            IDatabaseLock first = database.GetDatabaseWriteLock(true);
            var writer = new Thread(() => database.PerformDBWriteOperation(null, () => { lock (order) order.Add("second"); }));
            writer.Start();
            Assert.False(writer.Join(200));
            lock (order) order.Add("first");
            first.Dispose();
            Assert.True(writer.Join(5000));
            Assert.Equal(new[] { "first", "second" }, order);

            // The key at the head of the queue is the only one that may release.
            var locker = new Locker();
            object owner = new object();
            locker.Lock(owner);
            Assert.Throws<SynchronizationLockException>(() => locker.Release(new object()));
        }

        private sealed class TestSchedule : BaseScheduleData
        {
            public TestSchedule(long id, bool isDefault = false) : base(id, isDefault) { }

            public override object Clone() { return MemberwiseClone(); }
        }

        private sealed class TestScheduleDBHelper : BaseScheduleDBHelper<TestSchedule>
        {
            public TestScheduleDBHelper() : base("Schedules") { }

            public override TestSchedule Read(SQLiteDataReader reader)
            {
                var schedule = new TestSchedule(-1);
                FillBaseScheduleData(reader, schedule);
                return schedule;
            }

            public long Insert(SQLiteCommand command, TestSchedule schedule)
            {
                CreateInsertBuilderForBaseSchedule("Schedules").BuildCommand(command);
                SetCommonParametersForBaseSchedule(command, schedule, false);
                return (long)command.ExecuteScalar();
            }

            public long? DefaultId(SQLiteCommand command)
            {
                return PerformSelectDefaultId(command, "Schedules");
            }
        }

        [Fact]
        public void SchedulesAreStoredReadAndRemoved()
        {
            string path = Path.Combine(Path.GetTempPath(), "sch_" + Guid.NewGuid().ToString("N") + ".db");
            var provider = new SQLiteConnectionProvider(path);
            var dbHelper = new TestScheduleDBHelper();
            var performer = new ScheduleActionPerformer<TestSchedule>(provider, dbHelper);
            try
            {
                var own = new TestSchedule(-1) { Name = "night", IsNamedProfile = true };
                own[3, DayOfWeek.Sunday] = true;
                long defaultId, ownId;
                using (var helper = provider.GetConnectionHelper())
                using (var command = helper.Connection.CreateCommand())
                {
                    command.CommandText = CymeVel.DatabaseCommon.Properties.ScriptFiles.ScheduleScript;
                    command.ExecuteNonQuery();
                    defaultId = dbHelper.Insert(command, new TestSchedule(-1, true));
                    command.Parameters.Clear();
                    ownId = dbHelper.Insert(command, own);
                    command.Parameters.Clear();
                    Assert.Equal(defaultId, dbHelper.DefaultId(command));
                }

                var stored = performer.GetAllSchedules().Single(s => s.ProfileId == ownId);
                Assert.Equal("night", stored.Name);
                Assert.True(stored.IsNamedProfile);
                Assert.True(stored[3, DayOfWeek.Sunday]);
                Assert.False(stored[3, DayOfWeek.Monday]);

                performer.RemoveSchedule(ownId);
                Assert.Equal(new[] { defaultId }, performer.GetAllSchedules().Select(s => s.ProfileId));
            }
            finally
            {
                performer.Dispose();
                File.Delete(path);
            }
        }

        [Fact]
        public void ScheduleAllowsByHourAndWeekday()
        {
            var data = new TestSchedule(-1);
            data[22, DayOfWeek.Friday] = true;
            var schedule = new ScheduleRule(data);
            Assert.True(schedule.CanSynchronize(new DateTime(2024, 5, 3, 22, 59, 0)));   // a Friday
            Assert.False(schedule.CanSynchronize(new DateTime(2024, 5, 3, 21, 0, 0)));
            Assert.False(schedule.CanSynchronize(new DateTime(2024, 5, 4, 22, 0, 0)));  // a Saturday
        }
    }
}
