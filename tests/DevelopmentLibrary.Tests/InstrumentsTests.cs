using System.Collections.Generic;
using DevelopmentLibraryServices.Instruments;
using Xunit;
using QData = DevelopmentLibraryServices.Instruments.CommonResultQueue.ResultQueueData;

namespace DevelopmentLibrary.Tests
{
    public class InstrumentsTests
    {
        static QData Result(ResultEnum type, string xml) { return new QData { eResultType = type, sXmlstring = xml }; }

        [Fact]
        public void CommonResultQueue_KeepsOnlyConfiguredTypesAndSearchesByPosition()
        {
            var q = new CommonResultQueue();
            q.Enable("steps");
            q.StartLogging("steps", new List<ResultEnum> { ResultEnum.Result_EPSAttach, ResultEnum.Result_EPSDetach });
            q.Enqueue(Result(ResultEnum.Result_EPSAttach, "<r><n>1</n></r>"));
            q.Enqueue(Result(ResultEnum.Result_RRCStateUpdate, "<r/>"));
            q.Enqueue(Result(ResultEnum.Result_EPSDetach, "<r/>"));
            q.Enqueue(Result(ResultEnum.Result_EPSAttach, "<r><n>2</n></r>"));
            Assert.Equal(3, q.Count("steps"));

            QData found;
            Assert.True(q.FindFirstResultFromQ("steps", ResultEnum.Result_EPSAttach, out found));
            Assert.True(q.FindNextResultFromQ("steps", ResultEnum.Result_EPSAttach));
            uint pos;
            Assert.True(q.GetCurrentPositionInResultQ("steps", out pos));
            Assert.Equal(2u, pos);
            Assert.True(q.GetTestResult("steps", ResultEnum.Result_EPSAttach, out found));
            string n;
            Assert.True(q.GetXMLElementValue(found.sXmlstring, "n", 0, out n));
            Assert.Equal("2", n);
            // no later attach: the position stays
            Assert.False(q.FindNextResultFromQ("steps", ResultEnum.Result_EPSAttach));
            Assert.True(q.FindPreviousResultFromQ("steps", ResultEnum.Result_EPSDetach));
            Assert.False(q.GetTestResult("steps", ResultEnum.Result_EPSAttach, out found));

            Assert.Equal(ResultEnum.Result_EPSAttach, q.Dequeue("steps").eResultType);
            q.Clear("steps");
            Assert.Equal(0, q.Count("steps"));
            Assert.False(q.FindFirstResultFromQ("steps", ResultEnum.Result_EPSAttach));
            Assert.Null(q.Dequeue("steps"));
        }

        [Fact]
        public void CommonResultQueue_RefusesUnknownSubscribersAndUnconfiguredTypes()
        {
            var q = new CommonResultQueue();
            q.Enable("a");
            q.StartLogging("a", new List<ResultEnum> { ResultEnum.Result_EPSAttach });
            q.Enqueue(Result(ResultEnum.Result_EPSAttach, "<r/>"));
            Assert.False(q.FindFirstResultFromQ("a", ResultEnum.Result_EPSDetach));
            Assert.False(q.FindFirstResultFromQ("b", ResultEnum.Result_EPSAttach));
            Assert.Equal(-1, q.Count("b"));
            q.StopLogging("a");
            q.Enqueue(Result(ResultEnum.Result_EPSAttach, "<r/>"));
            Assert.Equal(1, q.Count("a"));
        }
    }
}
