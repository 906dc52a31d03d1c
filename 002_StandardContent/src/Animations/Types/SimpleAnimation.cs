/*
 * Defines an animation component with five clip-name properties, one for each posture and body
 * part, and turns them into an animation state machine XML resource at export.
 * BaseExportScript.Run builds the document in a StringBuilder in a fixed order: actors,
 * parameters, posture manifest, state header, connections, and then the single state, whose
 * posture selector picks a clip. One project-and-component id names the XML, is hashed into the
 * tuning's asm_key and keys the queued resource, so the tuning and the resource refer to each
 * other. The state name "Succeed" is shared by the tuning's begin_states and every state element.
 */
using System.IO;
using System.Text;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.GeneralUtilities;
using Constructor.HelpPages;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Animations.Types {
	[AcceptedByElement(typeof(Animation))]
	public class SimpleAnimation : StandardCompoPlug, IExportableTuningCompo {
		public override string Label {
			get;
		} = "Simple Animation";

		public override HelpInfo CompoHelp {
			get;
		} = HelpInfo.CreateSimple(
			"A simple animation where a Sim performs an animation based on their current posture (sitting, standing, etc.)");

		public ExportScript GetExportScript(Component component, object parameter = null) {
			return new BaseExportScript();
		}

		/// <summary>
		/// BaseExportScript.TuneChoice reads these property ids back by name, so renaming one means
		/// changing the matching string there too; each clip is chosen from the AnimationClip
		/// presets.
		/// </summary>
		protected override void SetupSchema(PropSchema schema) {
			schema.Add("StandingFullBodyAnimation", new StringPlug { Label = "Standing Full Body Animation", PresetDirectory = "AnimationClip" });
			schema.Add("StandingUpperBodyAnimation", new StringPlug { Label = "Standing Upper Body Animation", PresetDirectory = "AnimationClip" });

			schema.Add("SittingFullBodyAnimation", new StringPlug { Label = "Sitting Full Body Animation", PresetDirectory = "AnimationClip" });
			schema.Add("SittingUpperBodyAnimation", new StringPlug { Label = "Sitting Upper Body Animation", PresetDirectory = "AnimationClip" });

			schema.Add("MovingUpperBodyAnimation", new StringPlug { Label = "Moving Upper Body Animation", PresetDirectory = "AnimationClip" });
		}
	}

	public class BaseExportScript : ExportScript {
		protected override void Run() {
			var content = new StringBuilder();
			// The id joins the project header id and the component key, so project "P" and key "K"
			// give "P:K". Two components with the same id would hash to the same resource key.
			var id = $"{Project.I.Header.Id}:{Compo.Key}";

			TuneAnimationResource(id);

			content.AppendLine($"<ASM name=\"{id}\">");

			// x is the only master actor. Both Sims are real actors, while the two sit templates
			// are virtual objects.
			AddActor(content, "x", "Sim", false, true);
			AddActor(content, "y", "Sim", false);

			AddActor(content, "sitTemplate", "Object", true);
			AddActor(content, "sitTemplate1", "Object", false);

			// Each age and sex parameter lists its allowed labels separated by commas and defaults
			// to adult and male.
			AddParameter(content, "x:age", "enum", "baby,unsupported_age,child,teen,youngadult,adult,elder", "adult");
			AddParameter(content, "x:sex", "enum", "male,female", "male");

			AddParameter(content, "y:age", "enum", "baby,unsupported_age,child,teen,youngadult,adult,elder", "adult");
			AddParameter(content, "y:sex", "enum", "male,female", "male");

			TunePosterManifest(content);
			TuneStateHeaders(content);
			TuneConnections(content);
			TuneStates(content);

			content.AppendLine("</ASM>");

			QueueResource(id, content);
		}

		private void TuneAnimationResource(string id) {
			// The type prefix in this key matches the resource type passed to QueueTGIResource,
			// and the instance part is the id's FNV64 hash in uppercase hex, so the tuning points
			// at the resource queued at the end of Run.
			Tuning.Set("asm_key", $"02d5df13:00000000:{id.FNV64():X}");
			// This must name the state emitted by TuneStateHeaders and TuneStates.
			Tuning.Get<TunableList>("begin_states").Add("Succeed");
			Tuning.Set("target_name", null, true);
		}

		private void QueueResource(string id, StringBuilder content) {
			var stream = new MemoryStream();
			var writer = new StreamWriter(stream);

			writer.Write(content.ToString());
			// StreamWriter buffers its output, so Flush is needed before the stream holds the
			// text. Position is then reset so the export manager reads from the start and not from
			// the end.
			writer.Flush();

			stream.Position = 0;

			ExportManager.Current.QueueTGIResource(stream, 0x02D5DF13u, id.FNV64());
		}

		private void TuneStates(StringBuilder content) {
			content.AppendLine("  <State name=\"Succeed\">");
			// The selector picks a choice by the value of x's posture. Every choice value has a
			// matching Support family and compatibility in TunePosterManifest.
			content.AppendLine("    <PostureSelector parameter=\"x:posture\">");

			TuneChoice(content, "-stand-FullBody", "StandingFullBodyAnimation");
			TuneChoice(content, "-stand-UpperBody", "StandingUpperBodyAnimation");

			TuneChoice(content, "-sit-FullBody", "SittingFullBodyAnimation");
			TuneChoice(content, "-sit-UpperBody", "SittingUpperBodyAnimation");

			TuneChoice(content, "-movingStand-UpperBody", "MovingUpperBodyAnimation");

			content.AppendLine("    </PostureSelector>");
			content.AppendLine("  </State>");
		}

		private void TuneChoice(StringBuilder content, string value, string propId) {
			// The controller id hashes the component id plus the clip name, such as "P:K:clipA",
			// so the id changes when the clip changes.
			var clipName = Compo.GetStringValue(propId);
			var id = $"{Project.I.Header.Id}:{Compo.Key}:{clipName}".FNV64();

			content.AppendLine($"      <Choice value=\"{value}\">\r\n" +
			                   $"        <Controller target=\"x\" controller=\"@ClipController(clip={clipName}, loop_count=#1)\" overridePosture=\"false\" mask=\"\" track=\"normal\" transition_class_in=\"Default\" transition_class_out=\"Default\" ik_configuration=\"a2a_friendly_GS_askQuestion_confused.ma\" focus=\"undefined\" id=\"{id}\">\r\n" +
			                   "          <TransitionClassList>\r\n" +
			                   "            <Transition transition_class_name=\"Default\" transition_duration_in=\"0.2666667\" use_custom_transition_in=\"true\" transition_type_in=\"linear\" transition_mask_in=\"\" transition_duration_out=\"0.2666667\" use_custom_transition_out=\"false\" transition_type_out=\"linear\" transition_mask_out=\"\" />\r\n" +
			                   "          </TransitionClassList>\r\n" +
			                   "        </Controller>\r\n" +
			                   "      </Choice>");
		}

		private void TuneConnections(StringBuilder content) {
			content.AppendLine("  <Connection from=\"entry\" to=\"Succeed\" />");
			content.AppendLine("  <Connection from=\"Succeed\" to=\"exit\" />");
		}

		private void TuneStateHeaders(StringBuilder content) {
			content.AppendLine("  <State type=\"public\" skippable=\"false\" interrupt_this=\"false\" name=\"Succeed\" focus=\"full body\" facialoverlays=\"false\" />");
		}

		/// <summary>
		/// isMaster only adds master="true"; actors that are not the master leave the attribute
		/// out.
		/// </summary>
		private void AddActor(StringBuilder content, string id, string type, bool isVirtual, bool isMaster = false) {
			var virtualValue = isVirtual ? "true" : "false";

			if (isMaster) {
				content.AppendLine($"  <Actor name=\"{id}\" type=\"{type}\" master=\"true\" virtual=\"{virtualValue}\" />");
			} else {
				content.AppendLine($"  <Actor name=\"{id}\" type=\"{type}\" virtual=\"{virtualValue}\" />");
			}
		}

		private void AddParameter(StringBuilder content, string id, string type, string labels, string defaultValue) {
			content.AppendLine($"  <Parameter name=\"{id}\" type=\"{type}\" labels=\"{labels}\" default=\"{defaultValue}\" />");
		}

		private void TunePosterManifest(StringBuilder content) {
			// Each family and compatibility pair is declared twice: once allowing a carry in the
			// left hand with the right hand empty, and once the reverse. That gives ten supports
			// covering the five choices.
			content.AppendLine("  <PostureManifest actors=\"x,y\">");
			content.AppendLine(
				"    <Support family=\"stand\" compatibility=\"FullBody\" carry_left=\"*\" carry_right=\"-\" surface=\"*\" />");
			content.AppendLine(
				"    <Support family=\"stand\" compatibility=\"FullBody\" carry_left=\"-\" carry_right=\"*\" surface=\"*\" />");

			content.AppendLine(
				"    <Support family=\"stand\" compatibility=\"UpperBody\" carry_left=\"*\" carry_right=\"-\" surface=\"*\" />");
			content.AppendLine(
				"    <Support family=\"stand\" compatibility=\"UpperBody\" carry_left=\"-\" carry_right=\"*\" surface=\"*\" />");

			content.AppendLine(
				"    <Support family=\"sit\" compatibility=\"FullBody\" carry_left=\"*\" carry_right=\"-\" surface=\"*\" />");
			content.AppendLine(
				"    <Support family=\"sit\" compatibility=\"FullBody\" carry_left=\"-\" carry_right=\"*\" surface=\"*\" />");

			content.AppendLine(
				"    <Support family=\"sit\" compatibility=\"UpperBody\" carry_left=\"*\" carry_right=\"-\" surface=\"*\" />");
			content.AppendLine(
				"    <Support family=\"sit\" compatibility=\"UpperBody\" carry_left=\"-\" carry_right=\"*\" surface=\"*\" />");

			content.AppendLine(
				"    <Support family=\"movingStand\" compatibility=\"UpperBody\" carry_left=\"*\" carry_right=\"-\" surface=\"*\" />");
			content.AppendLine(
				"    <Support family=\"movingStand\" compatibility=\"UpperBody\" carry_left=\"-\" carry_right=\"*\" surface=\"*\" />");
			content.AppendLine("  </PostureManifest>");
		}
	}
}
