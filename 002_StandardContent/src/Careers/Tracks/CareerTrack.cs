/*
 * Defines the Career Track element type, which builds through the root component builder and
 * exports to two resources. Export first writes a few fixed tuning fields, then exports the
 * element's components into the tuning, and finally writes a binary SimData resource queued under
 * the same instance key as the tuning. BuildSimData reads the CareerTrackInfo, CareerTrackLevels
 * and optional CareerTrackBranches components. Its sizes and offsets grow by 8 for each level and
 * each branch, so the header, the table info and the reference rows written later must stay in
 * step with each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Tracks.General;

namespace StandardContent.Careers.Tracks
{
    public class CareerTrack : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override bool IsFnv32 { get; } = true;
        public override string Label { get; } = "Career Track";
        public override List<string> PresetDirs { get; } = new List<string>
        {
            "CareerTrack"
        };

        /// <summary>
        /// No setup happens on creation, whether or not the element is generated.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void OnBuild(Element element)
        {
            // Building is handed entirely to the shared root component builder.
            RootComponentBuilder.Invoke(element);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // The fixed fields are written first; the components then export into the same tuning
            // header.
            TuneBasicContent(tuning);

            ExportManager.ExportComponents(element, tuning);

            // The SimData stream is queued even when BuildSimData returns early because no levels
            // collection was found; its group is the FNV-24 hash of the instance type.
            var simDataBuilder = new SimDataBuilder();
            BuildSimData(element, simDataBuilder);
            ExportManager.Current.QueueTGIResource(simDataBuilder.Stream, 1415235194u, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // InstanceType is also hashed into the SimData resource's group in Export.
            return new TuningTypeInfo
            {
                Class = "TunableCareerTrack",
                InstanceType = "career_track",
                Module = "careers.career_tuning"
            };
        }

        /// <summary>
        /// Writes the SimData layout in a fixed order: the header, two table infos, the row data
        /// with string keys and resource keys, the branch and level references as 64-bit values,
        /// and then the schema with its columns and names. The sizes and offsets passed at the
        /// start depend on the counts, so adding a field or column means changing those constants
        /// together.
        /// </summary>
        private void BuildSimData(Element element, SimDataBuilder simDataBuilder)
        {
            var careerTrackInfo = element.GetFirstCompo(CompoPlugReg.Get<CareerTrackInfo>(), true);
            var careerTrackLevels = element.GetFirstCompo(CompoPlugReg.Get<CareerTrackLevels>(), true)?.GetCollection("Values", true);
            if (careerTrackLevels == null)
            {
                return;
            }
            // The levels are read into a list once, so the count and the later loop see the same
            // items.
            var levels = careerTrackLevels.GetAllCompos().ToList();
            var branches = GetBranches(element);
            var levelsCount = levels.Count();
            // A track without a branches component counts as zero branches and writes no branch
            // references.
            var branchesCount = branches?.Count() ?? 0;
            // Each level and each branch adds 8, matching the one 64-bit reference written per
            // item; for example, 3 levels and 1 branch give 24 and 8, so the row data size is 168
            // + 24 + 8 = 200.
            var levelsAndBranchesSize = levelsCount * 8;
            var branchesSize = branchesCount * 8;
            var tableDataRowsSize = 168 + levelsAndBranchesSize + branchesSize;
            simDataBuilder.BuildHeader(24, 2, tableDataRowsSize);
            
            // With the same 3 levels and 1 branch, the offset is 469 + 32 = 501 and the schema
            // data size is 144 + 32 = 176.
            var offset = 469 + levelsAndBranchesSize + branchesSize;
            
            var schemaDataSize = 144 + levelsAndBranchesSize + branchesSize;
            simDataBuilder.BuildTableInfo(offset, 2014394279u, schemaDataSize, 13, 80, 44);
            
            // This table's count covers every branch and level reference written below.
            simDataBuilder.BuildTableInfo(int.MinValue, 2166136261u, int.MinValue, 18, 8, 96, levelsCount + branchesCount);
            
            simDataBuilder.Writer.Write(0);
            simDataBuilder.Writer.Write(0);
            // The branch entry comes first; the level entry after it is shifted by branchesSize
            // because the branch references are written ahead of the level references further
            // down.
            simDataBuilder.BuildTableDataBase(80, branchesCount);
            simDataBuilder.Writer.Write(2010240382u);
            // If the description has no string table key, the nullable's default value is written
            // instead.
            simDataBuilder.Writer.Write(STBLManager.I.GetKey(PropGetter.GetObject(careerTrackInfo, "Description")).GetValueOrDefault());
            simDataBuilder.BuildTableDataBase(64 + branchesSize, levelsCount);
            simDataBuilder.Writer.Write(STBLManager.I.GetKey(PropGetter.GetObject(careerTrackInfo, "Name")).GetValueOrDefault());
            simDataBuilder.Writer.Write(0);
            
            var iconProp = PropGetter.GetObject(careerTrackInfo, "Icon");
            // The icon and the image are read through ImagePlug and written as resource keys, and
            // a third, fixed key follows them.
            simDataBuilder.WriteResourceKey(iconProp.GetPlug<ImagePlug>().GetTunableValue(iconProp));
            var imageProp = PropGetter.GetObject(careerTrackInfo, "Image");
            simDataBuilder.WriteResourceKey(imageProp.GetPlug<ImagePlug>().GetTunableValue(imageProp));
            simDataBuilder.WriteResourceKey(0xB2D882u, 0u, 7378311752939311010u);

            if (branches != null)
            {
                // Each export string of a branch reference is parsed as a number; Convert.ToUInt64
                // throws FormatException or OverflowException if the string is not numeric or is
                // out of range.
                foreach (var item in branches)
                {
                    foreach (var exportString in RefPlug.GetExportStrings(PropGetter.GetObject(item, "Value")))
                    {
                        simDataBuilder.Writer.Write((ulong)Convert.ToUInt64(exportString));
                    }
                }
            }
            
            // The level references follow the branch references, in list order.
            foreach (var item in levels)
            {
                foreach (var exportString in RefPlug.GetExportStrings(PropGetter.GetObject(item, "Value")))
                {
                    simDataBuilder.Writer.Write((ulong)Convert.ToUInt64(exportString));
                }
            }
            
            simDataBuilder.Writer.Write(0);
            simDataBuilder.Writer.Write(0);
            // The eight columns are listed in ascending order of their second argument, and the
            // names after them are written in alphabetical order.
            simDataBuilder.WriteSchemaHeader(298, 999219117u, 2590922216u, 80u, 8, 8u);
            simDataBuilder.WriteSchemaColumn(204, 928197604u, 20, 0, 12, int.MinValue);
            simDataBuilder.WriteSchemaColumn(149, 1791709452u, 20, 0, 8, int.MinValue);
            simDataBuilder.WriteSchemaColumn(209, 1856672634u, 19, 0, 32, int.MinValue);
            simDataBuilder.WriteSchemaColumn(194, 1884253194u, 19, 0, 48, int.MinValue);
            simDataBuilder.WriteSchemaColumn(157, 2152427307u, 20, 0, 24, int.MinValue);
            simDataBuilder.WriteSchemaColumn(168, 2651530348u, 19, 0, 64, int.MinValue);
            simDataBuilder.WriteSchemaColumn(40, 3513072909u, 14, 0, 0, int.MinValue);
            simDataBuilder.WriteSchemaColumn(83, 3982613787u, 14, 0, 16, int.MinValue);
            // Each name is written as ASCII with an explicit trailing NUL, because GetBytes adds
            // no terminator.
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("branches\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("busy_time_situation_picker_tooltip\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("career_description\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("career_levels\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("career_name\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("icon\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("icon_high_res\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("image\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("TunableCareerTrack\0"));
            simDataBuilder.Writer.Write(Encoding.ASCII.GetBytes("Constructor\0"));
        }

        /// <summary>
        /// Returns null rather than an empty list when there is no CareerTrackBranches component,
        /// and BuildSimData treats that as zero branches.
        /// </summary>
        private List<Component> GetBranches(Element element)
        {
            var careerTrackBranches = element.GetFirstCompo(CompoPlugReg.Get<CareerTrackBranches>(), true);
            return careerTrackBranches?.GetCollection("Values", true).GetAllCompos().ToList();
        }

        /// <summary>
        /// Writes fixed values: the tooltip string key and the goodbye and knowledge notifications,
        /// each set to a fixed reference.
        /// </summary>
        private void TuneBasicContent(TuningHeader tuning)
        {
            tuning.Set<TunableBasic>("busy_time_situation_picker_tooltip", "0x77D1D57E");
            tuning.Set<TunableVariant>("goodbye_notification", "reference").Set<TunableBasic>("reference", "110655");
            tuning.Set<TunableVariant>("knowledge_notification", "reference").Set<TunableBasic>("reference", "110279");
        }
    }
}
