/*
 * Checks three things in memory on SubListModel: the rename notification, the search for
 * descendants and how deep Clone copies.
 */
using System.Collections.Generic;
using ToDoBusiness.Models;
using Xunit;

namespace ToDoBusiness.Tests {
	/// <summary>
	/// What Window1 relies on for rename and for dragging lists and tasks.
	/// </summary>
	public class SubListModelTests {
		[Fact]
		public void RenameRaisesPropertyChanged() {
			SubListModel list = new SubListModel();
			List<string> changed = new List<string>();
			// Records every raised property name, so the assert fails on a missing or an extra
			// notification.
			list.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

			list.SubListName = "Groceries";

			Assert.Equal(new[] { "SubListName" }, changed);
		}

		[Fact]
		public void IsChildFindsDescendantsAtAnyDepthOnly() {
			SubListModel root = new SubListModel();
			SubListModel child = new SubListModel();
			SubListModel grandChild = new SubListModel();
			root.SubLists.Add(child);
			child.SubLists.Add(grandChild);

			Assert.True(root.IsChild(child));
			Assert.True(root.IsChild(grandChild));
			// IsChild only walks the SubLists below a list, so a list is not found in itself.
			Assert.False(root.IsChild(root));
			Assert.False(grandChild.IsChild(root));
			// Matching is by reference: a new, unattached list is never found, even with the same
			// default name.
			Assert.False(root.IsChild(new SubListModel()));
		}

		[Fact]
		public void CloneIsDeepAndIndependent() {
			SubListModel original = new SubListModel();
			original.SubListName = "Home";
			SubListModel nested = new SubListModel();
			ToDoTaskModel task = new ToDoTaskModel();
			task.TaskText = "Dishes";
			nested.Tasks.Add(task);
			original.SubLists.Add(nested);

			SubListModel clone = original.Clone() as SubListModel;
			// Changes made to the original after cloning must not reach the clone, since Clone
			// built new lists and new task objects.
			original.SubListName = "Renamed";
			task.TaskText = "Changed";
			nested.Tasks.Add(new ToDoTaskModel());

			Assert.Equal("Home", clone.SubListName);
			Assert.NotSame(nested, clone.SubLists[0]);
			Assert.Equal("Dishes", clone.SubLists[0].Tasks[0].TaskText);
			Assert.Single(clone.SubLists[0].Tasks);
		}
	}
}
