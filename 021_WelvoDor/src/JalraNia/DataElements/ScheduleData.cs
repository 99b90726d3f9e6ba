using System;

namespace JalraNia.DataElements
{
    [Serializable]
    [Obsolete(
         "Harmonogramy: Klasa tylko do migracji. Nowa klasa harmonogramu w JalraNia.TaskScheduler")]
    public sealed class ScheduleData : BaseScheduleData
    {
        public ScheduleData(long ID, bool isDefaultSchedule)
            : base(ID, isDefaultSchedule)
        {
        }

        public ScheduleData(long ID, string scheduleName)
            : base(ID, scheduleName)
        {
        }

        public ScheduleData(long ID) :
            this(ID, false)
        {
        }

        /// <summary>
        /// Takes only the source's id and default flag from its properties, then relies on CopyTo
        /// to carry the rest of the source's state into the new object.
        /// </summary>
        public ScheduleData(BaseScheduleData data)
            : this(data.ProfileId, data.IsDefaultProfile)
        {
            data.CopyTo(this);
        }


        /// <summary>
        /// Mutable and shared by every instance; reassigning it changes which schedules report
        /// IsDefaultProfile.
        /// </summary>
        public static long DefaultId = 1;

        public static ScheduleData CreateAllowEverytimeSchedule()
        {
            // With DefaultId left at 1, the id -1 keeps this schedule from counting as the
            // default.
            var retVal = new ScheduleData(-1);
            retVal.SetAllToValue(true);
            return retVal;
        }

        /// <summary>
        /// The getter ignores the constructor's default flag: only equality with DefaultId counts.
        /// </summary>
        public override bool IsDefaultProfile
        {
            get { return ProfileId == DefaultId; }
        }

        public override object Clone()
        {
            // Like the copy constructor, Clone fills the new object through CopyTo.
            var retVal = new ScheduleData(_profileId);
            CopyTo(retVal);
            return retVal;
        }
    }
}
