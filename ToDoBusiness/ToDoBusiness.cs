using System;
using System.IO;
using System.Xml.Serialization;

using ToDoBusiness.Models;
using ToDoBusiness.Models.Configuration;

namespace ToDoBusiness {
	/// <summary>
	/// Holds the to-do list and the configuration that the whole program shares
	/// </summary>
	public class ToDoBusiness {
		private static ToDoBusiness instance = null;

		/// <summary>
		/// Returns the shared instance, loading both stores the first time
		/// </summary>
		public static ToDoBusiness GetInstance() {
			if (instance == null) {
				instance = new ToDoBusiness();
			}
			return instance;
		}

		// Internal so that tests can load the stores again, as a new start would.
		internal ToDoBusiness() {
			toDoList = Load<ToDoListModel>();
			configuration = Load<ConfigurationModel>();
		}

		/// <summary>
		/// The lists shown in the tree
		/// </summary>
		public ToDoListModel ToDoList {
			get { return toDoList; }
		}
		private ToDoListModel toDoList;

		/// <summary>
		/// The program's settings
		/// </summary>
		public ConfigurationModel Configuration {
			get { return configuration; }
		}
		private ConfigurationModel configuration;

		/// <summary>
		/// Reads a store from its file, or starts an empty one where no file exists yet
		/// </summary>
		private static T Load<T>() where T : new() {
			string path = GetFilePath(typeof(T));
			if (!File.Exists(path)) {
				return new T();
			}
			using (FileStream stream = File.OpenRead(path)) {
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}

		/// <summary>
		/// Writes a store to its file
		/// </summary>
		internal static void Save(object store) {
			using (FileStream stream = File.Create(GetFilePath(store.GetType()))) {
				new XmlSerializer(store.GetType()).Serialize(stream, store);
			}
		}

		/// <summary>
		/// Each store has a file named after its type, in a folder of the program's own under the
		/// user's application data
		/// </summary>
		private static string GetFilePath(Type storeType) {
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TodoList");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, storeType.Name + ".xml");
		}
	}
}
