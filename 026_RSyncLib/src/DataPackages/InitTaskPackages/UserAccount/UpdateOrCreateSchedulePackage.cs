/*
 * Extends the schedule package with two more strings, content and schedule type, written after the
 * name in that order.
 */
namespace RSyncLib.DataPackages.InitTaskPackages.UserAccount
{
    public class UpdateOrCreateSchedulePackage : ScheduleRelatedPackage
    {
        private string content;

        private string type;

        public UpdateOrCreateSchedulePackage(RawPackage package) : base(PackageTypes.UpdateOrCreateSchedule, package)
        {
            // Content is read before type to match GetRawPackage's write order; swapping one side
            // would swap the two values.
            SetContent(package.ReadString());
            SetScheduleType(package.ReadString());
        }

        public UpdateOrCreateSchedulePackage(string scheduleName, string content, string type) : base(PackageTypes.UpdateOrCreateSchedule, scheduleName)
        {
            SetContent(content);
            SetScheduleType(type);
        }

        internal override RawPackage GetRawPackage()
        {
            // The base writes the header type and the schedule name first, so the two strings
            // follow the name.
            var package = base.GetRawPackage();
            package.WriteString(Content);
            package.WriteString(ScheduleType);
            return package;
        }

        public string Content => content;

        private void SetContent(string content)
        {
            this.content = content;
        }

        public string ScheduleType => type;

        private void SetScheduleType(string type)
        {
            this.type = type;
        }
    }
}
