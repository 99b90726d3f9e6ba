using System;
using System.IO;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.UserAccount;
using RSyncLib.Exceptions;
using Xunit;

namespace Tests.RSync
{
    public class PackageOrientedStreamTests
    {
        [Fact]
        public void FramesReadBackAsTheSentPackages()
        {
            var wire = new MemoryStream();
            var writer = new PackageOrientedStream(wire);
            var date = new DateTime(2020, 5, 17, 10, 30, 0, DateTimeKind.Utc);
            writer.SendPackage(new UpdateOrCreateSchedulePackage("daily", "<schedule/>", "ścieżka"));
            writer.SendPackageAsync(new AddFilePackageV6(42, "report.pdf", 1234, date, 0x20, "application/pdf", 1, CompressionType.GZip));
            writer.SendOk();

            wire.Position = 0;
            var reader = new PackageOrientedStream(wire);

            var schedule = new UpdateOrCreateSchedulePackage(reader.ReadPackage());
            Assert.Equal("daily", schedule.ScheduleName);
            Assert.Equal("<schedule/>", schedule.Content);
            Assert.Equal("ścieżka", schedule.ScheduleType);

            // The asynchronous read path gives the same frame as the synchronous one.
            var read = reader.BeginReadPackage(null, null);
            Assert.True(read.AsyncWaitHandle.WaitOne(10000));
            var upload = new AddFilePackageV6(reader.EndReadPackage(read));
            Assert.Equal(42, upload.ParentId);
            Assert.Equal("report.pdf", upload.FileName);
            Assert.Equal(1234, upload.FileSize);
            Assert.Equal(date, upload.LastLocalModificationDate);
            Assert.Equal(0x20, upload.Attributes);
            Assert.Equal("application/pdf", upload.ContentType);
            Assert.Equal(1, upload.EncryptionType);

            new OperationSuccessfulPackage(reader.ReadPackage());
            Assert.Equal(wire.Length, wire.Position);
        }

        [Fact]
        public void WrongTypeErrorPackageAndCutStreamRaiseTheirProtocolExceptions()
        {
            var wire = new MemoryStream();
            var writer = new PackageOrientedStream(wire);
            var errorId = Guid.NewGuid();
            writer.SendPackage(new PingPackage());
            writer.SendPackage(new ErrorInfoPackage(ErrorCodes.QuotaExceeded, errorId));
            writer.SendPackage(new NumberValuePackage(7));

            // The last frame loses its final byte.
            var cut = new MemoryStream(wire.ToArray(), 0, (int)wire.Length - 1);
            var reader = new PackageOrientedStream(cut);

            var wrongType = Assert.Throws<WrongPackageTypeException>(() => new OperationSuccessfulPackage(reader.ReadPackage()));
            Assert.Equal((ushort)PackageTypes.PingPackage, wrongType.ReceivedPackage.PackageType);

            var error = Assert.Throws<ErrorPackageRecievedException>(() => new OperationSuccessfulPackage(reader.ReadPackage()));
            Assert.Equal(ErrorCodes.QuotaExceeded, error.RecievedPackage.ErrorCode);
            Assert.Equal(errorId, error.RecievedPackage.ErrorId);
            Assert.Contains(errorId.ToString().ToUpper(), error.Message);

            Assert.Throws<StreamEndedUnexpectedlyException>(() => reader.ReadPackage());

            // A thumbnail reply read from a bare frame, past the stream's check, raises the error too.
            var bare = new MemoryStream();
            new PackageOrientedStream(bare).SendPackage(new ErrorInfoPackage(ErrorCodes.QuotaExceeded, errorId));
            bare.Position = 0;
            var thumbError = Assert.Throws<ErrorPackageRecievedException>(() => new UploadThumbPackage(new RawPackage(bare)));
            Assert.Equal(errorId, thumbError.RecievedPackage.ErrorId);
        }
    }
}
