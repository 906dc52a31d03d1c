/*
 * Covers the selection view models. Shipped preset files load as one group per directory, and
 * ExcludedTags removes presets whose tags match exactly. An image chosen from the stock icons or
 * from the project's custom images yields a tunable of type, group and the instance key taken from
 * its file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.ImageTools;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Utilities;
using Constructor.ViewModels;
using Xunit;
using static Constructor.Tests.PropertyNodes.ComponentPropertyTests;

namespace Constructor.Tests.ViewModels
{
    public class SelectionTests : WorkingDirectoryTest
    {
        public class IconPlug : StandardCompoPlug
        {
            public override string Label => "Icon";

            protected override void OnSetup(PropSchema schema)
            {
                // A single image property, which the parameterless GetObject reaches.
                schema.Add("Value", new ImagePlug());
            }
        }

        [Fact]
        public void EveryShippedPresetFileLoadsAsAGroup()
        {
            var directories = Directory.GetDirectories(Path.Combine(AppContext.BaseDirectory, "Presets"));
            Assert.NotEmpty(directories);

            foreach (var directory in directories)
            {
                // Each preset directory holds exactly one XML file, and its group label must match
                // the directory name.
                var group = XmlLoader.LoadFile<PresetGroup>(Directory.GetFiles(directory, "*.xml").Single());
                Assert.Equal(Path.GetFileName(directory), group.Label);
                if (group.Label == "Mood")
                    Assert.Equal("14640 <<< Happy", group.Presets.Single().FullValue);
            }
        }

        [Fact]
        public void PresetsWithAnExcludedTagAreDropped()
        {
            Preset Tagged(string tags) => new Preset { Value = tags, TagsString = tags };
            var groups = new List<PresetGroup> { new PresetGroup(), new PresetGroup() };
            groups[0].Presets.AddRange(new[] { Tagged(null), Tagged("Teen,Adult"), Tagged("Teen, Adult") });
            var viewModel = new SelectPresetViewModel { PresetGroups = groups };

            // Setting the tags filters the groups' preset lists in place.
            viewModel.ExcludedTags = new[] { "Adult" };

            // Tags are split on bare commas, so " Adult" is not "Adult".
            Assert.Equal(new[] { null, "Teen, Adult" }, groups[0].Presets.Select(p => p.TagsString));
            // This is the check the filter applies: false means the preset is dropped.
            Assert.False(viewModel.SearchController_ExcludedTags(Tagged("Adult")));
            Assert.True(viewModel.SearchController_ExcludedTags(Tagged("Teen")));
        }

        [Fact]
        public void ChosenStockOrCustomImageGivesItsKeyAndPath()
        {
            Project.Create(new ProjectHeader { User = "Ann", Name = "Icons" });
            var hat = RootElementCreator.CreateRootElement(ElementPlugReg.Get<HatPlug>(), "Top Hat");
            var icon = hat.CreateUserCompo(CompoPlugReg.Get<IconPlug>()).GetObject();
            // The file is never written here; the key comes from its name.
            var custom = Path.Combine(Project.GetDirectoryName("Ann_Icons", CustomImageManager.CustomImagesDirectory), "Brim_Trait 0123456789abcdef.png");

            // The 16 hex digits after the space in each file name become the instance key.
            foreach (var (path, key) in new[] { ("Icons/BG Misc/missing_image 30f0846c783606f9.png", "30f0846c783606f9"), (custom, "0123456789abcdef") })
            {
                // As the image selector's Select commands set it.
                var item = ImageSelectorItem.CreateFromPath(path);
                icon.Value = new ImagePropValue { InstanceKeyString = item.Value, DisplayPath = item.Path };

                // The type 2f7d0004 and a zero group come before the key, all in lower-case hex.
                Assert.Equal("2f7d0004:00000000:" + key, ((ImagePlug)icon.Plug).GetTunableValue(icon));
                Assert.Equal(path, ((ImagePropValue)icon.Value).DisplayPath);
            }
        }
    }
}
