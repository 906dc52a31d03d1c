/*
 * Adds a component to Animation elements that stores five animation clip names, one for each
 * posture and body-part combination. At export, its script builds an ASM XML document in a
 * StringBuilder and writes matching animation tuning. It then queues the XML as a resource. The
 * project header id and the component key are joined into one resource id, and that id is used as
 * the ASM name and hashed for both the tuning key and the queued resource instance. Inside the
 * single "Succeed" state, a posture selector gives each posture one clip choice, read from the
 * properties declared in OnSetup.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Animations.Types;
using System;
using System.IO;
using System.Text;


namespace StandardContent.Interactions.Animations.Types {
    /// <summary>
    /// A simple animation in which a Sim will play an animation based on their posture (sitting or standing, with partial or full body animations).
    /// </summary>
    [AcceptedByElement(typeof(Animation))]
    public class SimpleAnimation : StandardCompoPlug, ILegacyExportableTuningCompo {
        /// <summary>
        /// Get the export script for the animation.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public Constructor.Scripts.ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null) {
            // Both arguments are ignored, and each call returns a new BaseExportScript that reads
            // its data from the script's own Compo.
            return new BaseExportScript();
        }

        /// <summary>
        /// Set up the simple animation.
        /// </summary>
        /// <param name="schema"></param>
        protected override void OnSetup(PropSchema schema) {
            // Each key added here is a propId passed to TuneChoice in BaseExportScript.TuneStates,
            // so renaming a key means renaming the matching TuneChoice argument.
            schema.Add("StandingFullBodyAnimation", new StringPlug("Standing Full Body Animation", "AnimationClip"));
            schema.Add("StandingUpperBodyAnimation", new StringPlug("Standing Upper Body Animation", "AnimationClip"));
            schema.Add("SittingFullBodyAnimation", new StringPlug("Sitting Full Body Animation", "AnimationClip"));
            schema.Add("SittingUpperBodyAnimation", new StringPlug("Sitting Upper Body Animation", "AnimationClip"));
            schema.Add("MovingUpperBodyAnimation", new StringPlug("Moving Upper Body Animation", "AnimationClip"));
        }
        #region Component Info

        /// <summary>
        /// Help info about the simple animation.
        /// </summary>
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("A simple animation where a Sim performs an animation based on their current posture (sitting, standing, etc.)");

        /// <summary>
        /// Display label.
        /// </summary>
        public override string Label { get; } = "Simple Animation";

        #endregion
    }

    /// <summary>
    /// Writes the ASM XML and its tuning for a SimpleAnimation component, with Run as the single
    /// entry point that calls the private helpers in a fixed order.
    /// </summary>
    public class BaseExportScript : ExportScript {
        /// <summary>
        /// Make the simple animation.
        /// </summary>
        protected override void Run() {
            // Every helper appends to this one buffer, so call order is element order in the
            // output XML.
            var animationContent = new StringBuilder();
            // Joins the project header id and component key; for example, header id "abc" and key
            // "k1" give "abc:k1".
            string resourceId = $"{Constructor.Projects.Project.I.Header.Id}:{Compo.Key}";
            
            // Writes tuning only, so it does not depend on the XML built after it, but it uses the
            // same id that QueueResource hashes.
            TuneAnimationResource(resourceId);
            
            animationContent.AppendLine($"<ASM name=\"{resourceId}\">");
            // Actor "x" is the only master and is the actor the posture selector and clip
            // controllers target; the two sitTemplate actors are objects, and only the first is
            // virtual.
            AddActor(animationContent, "x", "Sim", false, true);
            AddActor(animationContent, "y", "Sim", false);
            AddActor(animationContent, "sitTemplate", "Object", true);
            AddActor(animationContent, "sitTemplate1", "Object", false);
            // Age and sex parameters are declared for both Sim actors, each with comma-separated
            // labels and adult or male as its default.
            AddParameter(animationContent, "x:age", "enum", "baby,unsupported_age,child,teen,youngadult,adult,elder", "adult");
            AddParameter(animationContent, "x:sex", "enum", "male,female", "male");
            AddParameter(animationContent, "y:age", "enum", "baby,unsupported_age,child,teen,youngadult,adult,elder", "adult");
            AddParameter(animationContent, "y:sex", "enum", "male,female", "male");
            TunePosterManifest(animationContent);
            // Declares the "Succeed" state, wires entry to Succeed to exit, and then fills in its
            // body; "Succeed" must also match the begin_states entry set in TuneAnimationResource.
            TuneStateHeaders(animationContent);
            TuneConnections(animationContent);
            TuneStates(animationContent);
            animationContent.AppendLine("</ASM>");

            // Queued only after the closing tag, so the resource holds the complete document.
            QueueResource(resourceId, animationContent);
        }
        private void TuneAnimationResource(string id) {
            // The key embeds the same type constant and the same FNV64 hash of the id that
            // QueueResource uses. The hash is formatted as uppercase hex without padding, so
            // changing either method means changing the other.
            Tuning.Set<TunableBasic>("asm_key", $"02d5df13:00000000:{Constructor.Utilities.FNVHasher.FNV64(id):X}");
            // The begin state must name a state that TuneStateHeaders and TuneStates actually
            // emit.
            Tuning.Get<TunableList>("begin_states").Add<TunableBasic>("Succeed");
            Tuning.Set<TunableBasic>("target_name", null, true);
        }
        /// <summary>
        /// Wraps the XML text in a MemoryStream for ExportManager, with the resource instance
        /// derived from the id hash.
        /// </summary>
        private void QueueResource(string id, StringBuilder content) {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(content.ToString());
            // Flush pushes buffered text into the MemoryStream, and the position reset lets the
            // reader start at the first byte; without either step the queued stream would read as
            // empty or truncated.
            writer.Flush();
            stream.Position = 0;
            ExportManager.Current.QueueTGIResource(stream, 0x02D5DF13, Constructor.Utilities.FNVHasher.FNV64(id));
        }
        /// <summary>
        /// Each Choice value pairs a posture family with a compatibility; these pairs match the
        /// five family and compatibility combinations listed in TunePosterManifest.
        /// </summary>
        private void TuneStates(StringBuilder content) {
            content.AppendLine("  <State name=\"Succeed\">");
            content.AppendLine("    <PostureSelector parameter=\"x:posture\">");
            TuneChoice(content, "-stand-FullBody", "StandingFullBodyAnimation");
            TuneChoice(content, "-stand-UpperBody", "StandingUpperBodyAnimation");
            TuneChoice(content, "-sit-FullBody", "SittingFullBodyAnimation");
            TuneChoice(content, "-sit-UpperBody", "SittingUpperBodyAnimation");
            TuneChoice(content, "-movingStand-UpperBody", "MovingUpperBodyAnimation");
            content.AppendLine("    </PostureSelector>");
            content.AppendLine("  </State>");
        }
        /// <summary>
        /// Emits one Choice whose clip controller plays the clip named by propId once on actor x.
        /// </summary>
        private void TuneChoice(StringBuilder content, string value, string propId) {
            // The clip text is interpolated into the XML attribute as read.
            string clip = PropGetter.GetValueAsString(Compo, propId);
            // The controller id hashes project id, key and clip, so two postures given the same
            // clip get the same id, while different clips or components get different ids. It is
            // written in decimal.
            ulong did = Constructor.Utilities.FNVHasher.FNV64($"{Constructor.Projects.Project.I.Header.Id}:{Compo.Key}:{clip}");
            // A verbatim string, so doubled quotes become single quotes in the output; transition
            // timing and classes are fixed for every choice.
            content.AppendLine($@"      <Choice value=""{value}"">
        <Controller target=""x"" controller=""@ClipController(clip={clip}, loop_count=#1)"" overridePosture=""false"" mask="""" track=""normal"" transition_class_in=""Default"" transition_class_out=""Default"" ik_configuration=""a2a_friendly_GS_askQuestion_confused.ma"" focus=""undefined"" id=""{did}"">
          <TransitionClassList>
            <Transition transition_class_name=""Default"" transition_duration_in=""0.2666667"" use_custom_transition_in=""true"" transition_type_in=""linear"" transition_mask_in="""" transition_duration_out=""0.2666667"" use_custom_transition_out=""false"" transition_type_out=""linear"" transition_mask_out="""" />
          </TransitionClassList>
        </Controller>
      </Choice>");

        }

        private void TuneConnections(StringBuilder content) {
            content.AppendLine(@"  <Connection from=""entry"" to=""Succeed"" />
  <Connection from=""Succeed"" to=""exit"" />");
        }
        private void TuneStateHeaders(StringBuilder content) {
            content.AppendLine(@"  <State type=""public"" skippable=""false"" interrupt_this=""false"" name=""Succeed"" focus=""full body"" facialoverlays=""false"" />");
        }
        /// <summary>
        /// The virtual flag is written explicitly as lowercase "true"/"false", not with
        /// bool.ToString, which would give "True"; the master attribute appears only when isMaster
        /// is set.
        /// </summary>
        private void AddActor(StringBuilder content, string id, string type, bool isVirtual, bool isMaster = false) {
            string isVirtualStr = isVirtual ? "true" : "false";
            if (isMaster)
                content.AppendLine($@"  <Actor name=""{id}"" type=""{type}"" master=""true"" virtual=""{isVirtualStr}"" />");
            else
                content.AppendLine($@"  <Actor name=""{id}"" type=""{type}"" virtual=""{isVirtualStr}"" />");
        }
        private void AddParameter(StringBuilder content, string id, string type, string labels, string defaultValue) {
            content.AppendLine($@"  <Parameter name=""{id}"" type=""{type}"" labels=""{labels}"" default=""{defaultValue}"" />");
        }
        private void TunePosterManifest(StringBuilder content) {
            // Each family and compatibility pair is listed twice, with the carry_left and
            // carry_right values swapped between the two lines.
            content.AppendLine(@"  <PostureManifest actors=""x,y"">
    <Support family=""stand"" compatibility=""FullBody"" carry_left=""*"" carry_right=""-"" surface=""*"" />
    <Support family=""stand"" compatibility=""FullBody"" carry_left=""-"" carry_right=""*"" surface=""*"" />
    <Support family=""stand"" compatibility=""UpperBody"" carry_left=""*"" carry_right=""-"" surface=""*"" />
    <Support family=""stand"" compatibility=""UpperBody"" carry_left=""-"" carry_right=""*"" surface=""*"" />
    <Support family=""sit"" compatibility=""FullBody"" carry_left=""*"" carry_right=""-"" surface=""*"" />
    <Support family=""sit"" compatibility=""FullBody"" carry_left=""-"" carry_right=""*"" surface=""*"" />
    <Support family=""sit"" compatibility=""UpperBody"" carry_left=""*"" carry_right=""-"" surface=""*"" />
    <Support family=""sit"" compatibility=""UpperBody"" carry_left=""-"" carry_right=""*"" surface=""*"" />
    <Support family=""movingStand"" compatibility=""UpperBody"" carry_left=""*"" carry_right=""-"" surface=""*"" />
    <Support family=""movingStand"" compatibility=""UpperBody"" carry_left=""-"" carry_right=""*"" surface=""*"" />
  </PostureManifest>");
        }
    }
}
