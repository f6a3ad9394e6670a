using System;
using System.IO;
using System.Linq;
using ToDoBusiness.Models;
using ToDoBusiness.Models.Configuration;
using Xunit;

namespace ToDoBusiness.Tests {
	/// <summary>
	/// Save on close and the load on the next start, with the stores in a temporary folder: on
	/// Linux ApplicationData is $XDG_CONFIG_HOME.
	/// </summary>
	public class StoreTests : IDisposable {
		/// <summary>
		/// A random name for each test object, so every test starts with no store files and Load
		/// returns empty stores.
		/// </summary>
		private string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public StoreTests() {
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
		}

		public void Dispose() {
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Builds a named list whose tasks keep the order of the given texts; with no texts the
		/// list is empty.
		/// </summary>
		private static SubListModel List(string name, params string[] tasks) {
			SubListModel list = new SubListModel();
			list.SubListName = name;
			foreach (string text in tasks) {
				ToDoTaskModel task = new ToDoTaskModel();
				task.TaskText = text;
				list.Tasks.Add(task);
			}
			return list;
		}

		[Fact]
		public void SavedTreeComesBackWholeOnTheNextStart() {
			// Passes only if the shared instance is first created here, while the folder holds no
			// files.
			ToDoBusiness toDo = ToDoBusiness.GetInstance();
			Assert.Empty(toDo.ToDoList.SubLists);

			SubListModel home = List("Home", "Dishes", "Laundry");
			home.SubLists.Add(List("Garden", "Mow"));
			toDo.ToDoList.SubLists.Add(home);
			toDo.ToDoList.SubLists.Add(List("Work"));
			toDo.ToDoList.Save();

			var lists = new ToDoBusiness().ToDoList.SubLists;
			Assert.Equal(new[] { "Home", "Work" }, lists.Select(l => l.SubListName));
			Assert.Equal(new[] { "Dishes", "Laundry" }, lists[0].Tasks.Select(t => t.TaskText));
			Assert.Equal("Garden", lists[0].SubLists.Single().SubListName);
			Assert.Equal("Mow", lists[0].SubLists[0].Tasks.Single().TaskText);
			Assert.Empty(lists[1].SubLists);
		}

		[Fact]
		public void SavedPrioritiesComeBackInOrderOnTheNextStart() {
			ConfigurationModel configuration = new ToDoBusiness().Configuration;
			foreach (string text in new[] { "high", "low" }) {
				TaskPriorityModel priority = new TaskPriorityModel();
				priority.Priority = text;
				configuration.Priorities.Add(priority);
			}
			configuration.Save();

			// PriorityTextToPriorityConverter.ConvertBack gives a priority's text by ToString.
			Assert.Equal(new[] { "high", "low" }, new ToDoBusiness().Configuration.Priorities.Select(p => p.ToString()));
		}
	}
}
