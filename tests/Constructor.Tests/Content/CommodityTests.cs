/*
 * Builds commodities and a statistic in the editor model, exports the project, and checks the
 * resulting XML tuning and SimData bytes. Each test reads values straight from the exported
 * resources, so it catches both wrong values and missing tunables. Value finds the one child
 * tunable with a given name and returns its text.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Commodities;
using StandardContent.Commodities.States;
using StandardContent.Commodities.States.Generators;
using StandardContent.Statistics;
using StandardContent.Statistics.General;
using Xunit;

namespace Constructor.Tests.Content
{
    public class CommodityTests : ContentTest
    {
        /// <summary>
        /// Single throws when the name is missing or repeated, so a wrong or duplicated tunable
        /// fails the test.
        /// </summary>
        private static string Value(XElement parent, string name) => parent.Elements().Single(e => (string)e.Attribute("n") == name).Value;

        [Fact]
        public void CommodityStatesAreSortedAndSetTheMaxValue()
        {
            var commodity = Create<Commodity>("Hat Need");
            var states = commodity.CreateUserCompo(CompoPlugReg.Get<CommodityStates>()).GetCollection("Values");
            // The first state is set to 120 and given a New buff; the second keeps its default
            // value.
            var withBuff = states.CreateUserCompo(CompoPlugReg.Get<CommodityStates.Value>());
            withBuff.GetObject("Value").Value = 120;
            withBuff.GetObject("Buff").GetObject(RefPlugConfig.ReferenceTypePropertyId).Value = (uint)RefTypes.New;
            states.CreateUserCompo(CompoPlugReg.Get<CommodityStates.Value>());

            var resources = BuildAndExport();

            var tuning = Tuning(resources, commodity);
            Assert.Equal(("Commodity", "statistic", "statistics.commodity"), ((string)tuning.Attribute("c"), (string)tuning.Attribute("i"), (string)tuning.Attribute("m")));
            var stateTuples = tuning.Elements().Single(e => (string)e.Attribute("n") == "states").Elements().ToList();
            // The states were entered as 120 and then the default, yet the export lists them as 0
            // then 120.
            Assert.Equal(new[] { "0", "120" }, stateTuples.Select(s => Value(s, "value")));
            // The highest state value, 120, becomes both max_value_tuning and the auto-satisfy
            // time, with a decay rate of 1.
            Assert.Equal(("120", "120", "1"), (Value(tuning, "max_value_tuning"), Value(tuning, "maximum_auto_satisfy_time"), Value(tuning, "decay_rate")));
            // A state takes no buff unless one is chosen; a new one is built and exported with it.
            Assert.Null(stateTuples[0].Element("U"));
            var buffKey = stateTuples[1].Descendants().Single(e => (string)e.Attribute("n") == "buff_type").Value;
            // The New buff's key must match a resource of type FNV32 of "buff", which shows the
            // buff was exported too.
            Assert.Contains(resources.Keys, k => k.Type == FNVHasher.FNV32("buff", false) && k.Instance.ToString() == buffKey);
        }

        [Fact]
        public void BuffStateGeneratorGivesEveryBuffAndClosingStateItsOwnValue()
        {
            var commodity = Create<Commodity>("Hat Mood");
            var generator = commodity.CreateUserCompo(CompoPlugReg.Get<BuffStateGenerator>());
            generator.GetObject("LengthOfLastValue").Value = 120;
            var buffs = generator.GetCollection("Values");
            foreach (var buff in new[] { "1001", "1002" })
                InputRefType.SetUserInput(buffs.CreateUserCompo(buffs.GetAcceptedComponentPlugs().Single()).GetObject("Value"), buff);

            var tuning = Tuning(BuildAndExport(), commodity);

            // Each list entry's buff follows the last one by "Increase By" (240), and its closing state follows it by 120.
            Assert.Equal(new[] { "0", "120", "240", "360" }, tuning.Elements().Single(e => (string)e.Attribute("n") == "states").Elements().Select(s => Value(s, "value")));
        }

        [Fact]
        public void StatisticWritesItsBoundsToTuningAndSimData()
        {
            var statistic = Create<Statistic>("Hat Skill");
            // GetFirstCompo relies on Statistic.OnCreate having added both bounds components to a
            // user-created statistic.
            statistic.GetFirstCompo(CompoPlugReg.Get<StatisticMaxValue>()).GetObject("MaxValue").Value = 50;
            statistic.GetFirstCompo(CompoPlugReg.Get<StatisticMinValue>()).GetObject("MinValue").Value = -5;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, statistic);
            Assert.Equal(("Statistic", "statistic", "statistics.statistic"), ((string)tuning.Attribute("c"), (string)tuning.Attribute("i"), (string)tuning.Attribute("m")));
            Assert.Equal(("50", "-5"), (Value(tuning, "max_value_tuning"), Value(tuning, "min_value_tuning")));
            var simData = SimData(resources, statistic);
            // In the SimData, the max bound is the Int32 at byte 64 and the min bound is at byte
            // 68.
            Assert.Equal((50, -5), (BitConverter.ToInt32(simData, 64), BitConverter.ToInt32(simData, 68)));
        }
    }
}
