/*
 * Round-trips an AthenaThroughputTestV1 through XmlFileHandler: SaveToFile writes it to a
 * temporary file, ReadFromFile reads it back as that type, and every field set beforehand,
 * including the nested uplink settings, must come back equal. A second save, of a type with no
 * parameterless constructor, checks how a failing save behaves.
 */
using System;
using System.IO;
using DorteRa.Athena.Classes;
using DorteRa.XmlUtilities;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    public class DorteRaTests
    {
        [Fact]
        public void XmlFileHandler_SavesAMessageAndReadsItBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            var test = new AthenaThroughputTestV1 { Protocol = ProtocolEnum.UDP, Direction = DirectionEnum.Uplink, Duration = 120, ID = "T-7" };
            test.Uplink.PacketSize = 512; test.Uplink.BurstDuration = BurstEnum._500ms;
            try
            {
                Assert.True(XmlFileHandler.SaveToFile(file, test));
                var back = (AthenaThroughputTestV1)XmlFileHandler.ReadFromFile(file, typeof(AthenaThroughputTestV1));
                Assert.Equal(ProtocolEnum.UDP, back.Protocol);
                Assert.Equal(DirectionEnum.Uplink, back.Direction);
                Assert.Equal(120, back.Duration);
                Assert.Equal("T-7", back.ID);
                Assert.Equal(512, back.Uplink.PacketSize);
                Assert.Equal(BurstEnum._500ms, back.Uplink.BurstDuration);

                // a type the serializer refuses: its own error reaches the caller and the file is released
                Assert.Throws<InvalidOperationException>(() => XmlFileHandler.SaveToFile(file, new NotSerializable(1)));
                // Opening with FileShare.None throws while any other handle to the file is still
                // open, so this line fails the test when the failed save left the file held.
                File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            }
            finally { File.Delete(file); }
        }

        public class NotSerializable
        {
            public NotSerializable(int value) { Value = value; }
            public int Value;
        }
    }
}
