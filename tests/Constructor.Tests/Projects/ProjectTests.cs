/*
 * Checks the project lifecycle against files in the test's working directory. Project.Create makes
 * the new project current, adding nodes marks it as needing a save, and InvokeAutosave writes it.
 * ProjectHeader.LoadAll lists the saved projects, and Project.Load rebuilds the node tree and
 * makes the loaded project current. The second test removes a node and follows that removal
 * through the static Removed event, the save flag and node references, before and after a reload.
 */
using System.Collections.Generic;
using System.IO;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.Projects;
using Xunit;

namespace Constructor.Tests.Projects
{
    public class ProjectTests : WorkingDirectoryTest
    {
        [Fact]
        public void CreatedProjectIsListedSavedAndLoadedWithItsTree()
        {
            var project = Project.Create(new ProjectHeader { User = "Ann", Name = "Hats", Description = "Hat traits" });
            Assert.Same(project, Project.I);
            // The id joins the header's User and Name with an underscore, and the same id is later
            // passed to Project.Load.
            Assert.Equal("Ann_Hats", project.Id);

            var count = project.StandardAddChild(new Flag { Id = "Count", Value = 3 });
            Assert.True(project.NeedsSave);
            count.StandardAddChild(new Flag { Id = "Child", Value = "x" });
            project.InvokeAutosave();
            // The autosave also writes the nested Child flag, which the reload below finds under
            // Count.
            Assert.False(project.NeedsSave);
            // A folder without a readable header is not listed.
            Directory.CreateDirectory("Projects/Broken");
            File.WriteAllText("Projects/Broken/Header.xml", "not xml");

            // Only the project saved above is listed, because the Broken folder's header cannot be
            // read.
            var header = Assert.Single(ProjectHeader.LoadAll());
            Assert.Equal("Hat traits", header.Description);
            var loaded = Project.Load(header.Id);

            Assert.Same(loaded, Project.I);
            var loadedCount = Assert.IsType<Flag>(Assert.Single(loaded.ChildNodes));
            Assert.Equal(count.Key, loadedCount.Key);
            Assert.Equal(3, loadedCount.Value);
            Assert.Equal("x", Flag.Get(loadedCount, "Child").Value);
        }

        [Fact]
        public void RemovedNodeLeavesTheTreeAndReferencesFindTheirNodeAfterReload()
        {
            var project = Project.Create(new ProjectHeader { User = "Ann", Name = "Refs" });
            var parent = project.StandardAddChild(new Flag { Id = "Parent" });
            var child = parent.StandardAddChild(new Flag { Id = "Child" });
            var gone = project.StandardAddChild(new Flag { Id = "Gone" });
            // Keys are non-zero and distinct.
            Assert.Equal(4, new HashSet<uint> { parent.Key, child.Key, gone.Key, 0 }.Count);
            Assert.Same(project, child.GetNearestAncestor<Project>());
            Flag.Get(project, "ToChild").Value = new SerializableNodeReference(child);
            var toGone = new SerializableNodeReference(gone);
            Flag.Get(project, "ToGone").Value = toGone;
            project.InvokeAutosave();

            var removed = new List<ProjectNode>();
            // Removed is static, so the handler is taken off right after the one removal and
            // cannot see nodes from other tests.
            ProjectNode.Removed += removed.Add;
            gone.IsRemoved = true;
            ProjectNode.Removed -= removed.Add;

            Assert.Equal(new[] { gone }, removed);
            Assert.DoesNotContain(gone, project.ChildNodes);
            Assert.True(project.NeedsSave);
            // A reference to a removed node stops resolving at once, and it stays null after the
            // save and reload.
            Assert.Null(toGone.Node);
            project.InvokeAutosave();
            var loaded = Project.Load(project.Id);
            // The reference is saved by key and finds the matching node of the reloaded tree
            // again, with the same Id and Key.
            var found = Assert.IsType<Flag>(((SerializableNodeReference)Flag.Get(loaded, "ToChild").Value).Node);
            Assert.Equal("Child", found.Id);
            Assert.Equal(child.Key, found.Key);
            Assert.Null(((SerializableNodeReference)Flag.Get(loaded, "ToGone").Value).Node);
        }
    }
}
