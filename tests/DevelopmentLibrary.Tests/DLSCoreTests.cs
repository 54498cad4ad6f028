using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using DevelopmentLibraryServices;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    public partial class DLSCoreTests
    {
        /// <summary>
        /// Parsed from element text by member name, such as "On".
        /// </summary>
        public enum Mode { Off, On }

        // A configuration step as the SS tree holds them: settings, and steps marked [Element].
        public class CellStep : BaseConfigurationStep
        {
            /// <summary>
            /// One counter for every CellStep instance; tests reset it just before the commit they
            /// count.
            /// </summary>
            public static int Commits;
            public bool Fail { get; set; }
            public int Power { get; set; }
            public override DLSResultEnum Commit()
            {
                Commits++;
                // Fail lets one element fail its parent's commit.
                return Fail ? DLSResultEnum.DLS_ERROR : DLSResultEnum.DLS_SUCCESS;
            }
        }

        public class NetworkStep : BaseConfigurationStep
        {
            public string Name { get; set; }
            public Mode Mode { get; set; }
            public bool Enabled { get; set; }
            public int[] Channels { get; set; }
            /// <summary>
            /// Lower Element numbers come first in Elements: Neighbours (1) sits at index 0 and
            /// Cell (2) at index 1.
            /// </summary>
            [Element(2)]
            public CellStep Cell { get; set; }
            [Element(1)]
            public CellStep[] Neighbours { get; set; }
            public NetworkStep() { Cell = new CellStep(); Neighbours = new CellStep[0]; }
        }

        static XmlNode Xml(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            return doc.DocumentElement;
        }

        [Fact]
        public void ConfigurationStep_LoadsFromTestCaseXmlAndCommitsEveryElement()
        {
            NetworkStep step = new NetworkStep();
            // Array items are elements inside the property's element: Int32 for the ints, the
            // property name for the steps.
            step.Copy(Xml("<NetworkStep><Name>cell A</Name><Mode>On</Mode><Enabled>true</Enabled>" +
                          "<Channels><Int32>5</Int32><Int32>7</Int32></Channels><Cell><Power>-60</Power></Cell>" +
                          "<Neighbours><Neighbours><Power>-70</Power></Neighbours><Neighbours><Power>-80</Power><Fail>true</Fail></Neighbours></Neighbours></NetworkStep>"));

            Assert.Equal("cell A", step.Name);
            Assert.Equal(Mode.On, step.Mode);
            Assert.True(step.Enabled);
            Assert.Equal(new[] { 5, 7 }, step.Channels);
            Assert.Equal(-60, step.Cell.Power);
            Assert.Equal(2, step.Neighbours.Length);
            Assert.Equal(-80, step.Neighbours[1].Power);

            // Elements come in priority order; a failing element fails the commit, and every
            // element is still committed.
            Assert.Same(step.Neighbours, step.Elements[0]);
            Assert.Same(step.Cell, step.Elements[1]);
            CellStep.Commits = 0;
            Assert.Equal(DLSResultEnum.DLS_ERROR, step.Commit());
            // 3 = Cell plus both neighbours. The second neighbour fails, yet all three are
            // committed.
            Assert.Equal(3, CellStep.Commits);
            step.Neighbours[1].Fail = false;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
        }

        [Fact]
        public void FromFactory_BuildsTheStepTheXmlNamesAndLoadsIt()
        {
            // z:Type and z:Assembly, in the serialization namespace, name the class FromFactory
            // builds from Content.
            XmlNode el = Xml("<Steps xmlns:z='http://schemas.microsoft.com/2003/10/Serialization/'><Type>Configuration</Type><Content>" +
                             "<NetworkStep z:Type='" + typeof(NetworkStep).FullName + "' z:Assembly='" + typeof(NetworkStep).Assembly.FullName + "'>" +
                             "<Name>B</Name></NetworkStep></Content></Steps>");
            object step = null;
            BaseStep.FromFactory(ref step, el, typeof(BaseStep), this);
            Assert.IsType<NetworkStep>(step);
            Assert.Equal("B", ((NetworkStep)step).Name);
            Assert.Equal("Configuration", BaseStep.SelectSingleNode(el, "Type").InnerText);
            // An absent child gives null, not an exception.
            Assert.Null(BaseStep.SelectSingleNode(el, "RunMode"));
        }

        [Fact]
        public void AssignValue_RejectsTextThatIsNotOfThePropertyType()
        {
            object step = new NetworkStep();
            // "Sideways" is not a Mode member, so the assignment throws.
            Assert.ThrowsAny<Exception>(() => BaseStep.AssignValue(ref step, Xml("<NetworkStep><Mode>Sideways</Mode></NetworkStep>")));
        }

        [Fact]
        public void StepConverter_HidesNestedStepsOnlyFromThePropertyGrid()
        {
            NetworkStep step = new NetworkStep();
            TypeConverter converter = TypeDescriptor.GetConverter(step);
            PropertyDescriptorCollection props = converter.GetProperties(null, step, null);
            // Nested steps are hidden from the grid; plain settings like Name stay browsable.
            Assert.False(props["Cell"].IsBrowsable);
            Assert.False(props["Neighbours"].IsBrowsable);
            Assert.True(props["Name"].IsBrowsable);
            // Other types keep their properties visible.
            Assert.True(TypeDescriptor.GetProperties(typeof(Uri))["Host"].IsBrowsable);
        }

        class Events : EventQueue { }

        [Fact]
        public void EventQueue_GivesEachSubscriberItsOwnQueue()
        {
            Events q = new Events();
            q.Enable("a");
            q.Enable("b");
            // Enabling a subscriber twice throws exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => q.Enable("a"));
            q.Enqueue("first");
            // "b" keeps "first" but stops receiving, so it ends with 1 item and "a" with 2.
            q.StopLogging("b");
            q.Enqueue("second");
            Assert.Equal(2, q.Count("a"));
            Assert.Equal(1, q.Count("b"));
            Assert.Equal("first", q.Dequeue("a"));
            // Peek leaves the item in the queue, as Count and Clear below rely on.
            Assert.Equal("second", q.Peek("a"));
            q.Clear("a");
            Assert.Equal(0, q.Count("a"));
            q.ClearQueueForAllSubscribers();
            Assert.Equal(0, q.Count("b"));
        }

        [Fact]
        public void DLSLogging_WritesTracesTheFilterLetThroughToTheLogFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dls" + Guid.NewGuid().ToString("N"));
            // DLSLogging is static; the finally block restores it so other tests see logging off.
            DLSLogging.Filter = DLSLogging.DLSFilter.DLS_ALL;
            DLSLogging.LogPath = dir;
            DLSLogging.Enabled = true;
            try
            {
                DLSMain.InstrumentAPITrace("eAA.Connect", "127.0.0.1");
                // USR_ALL lets no DLS trace through, so Reset must not reach the file.
                DLSLogging.Filter = DLSLogging.DLSFilter.USR_ALL;
                DLSMain.InstrumentAPITrace("eAA.Reset");
            }
            finally
            {
                DLSLogging.Filter = DLSLogging.DLSFilter.DLS_ALL;
                DLSLogging.LogPath = "";
                DLSLogging.Enabled = false;
            }
            // Both traces go to one DLS_*.log file in the folder.
            string[] logs = Directory.GetFiles(dir, "DLS_*.log");
            Assert.Single(logs);
            string text = File.ReadAllText(logs[0]);
            // The folder is read and removed before the assertions, so a failing one still leaves
            // nothing behind.
            Directory.Delete(dir, true);
            Assert.Contains("DLS Instrument API: eAA.Connect(", text);
            Assert.Contains("127.0.0.1", text);
            Assert.DoesNotContain("eAA.Reset", text);
        }
    }
}
