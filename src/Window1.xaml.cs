using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using ToDoBusiness;
using ToDoBusiness.Models;
using System.Collections.ObjectModel;

namespace TodoList {
	/// <summary>
	/// Interaction logic for Window1.xaml
	/// </summary>
	public partial class Window1 : Window {
		public ToDoBusiness.ToDoBusiness ToDo {
			get { return toDo;  }
			set { toDo = value; }
		}
		private ToDoBusiness.ToDoBusiness toDo = ToDoBusiness.ToDoBusiness.GetInstance();

		/// <summary>
		/// Stores the last drag-point for drag-drop support
		/// </summary>
		private Point clickPoint = new Point(0, 0);

		public Window1() {
			InitializeComponent();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			// Both stores are saved on every close.
			toDo.ToDoList.Save();
			toDo.Configuration.Save();
		}


		/// <summary>
		/// Deletes a task from the currently selected sublist
		/// </summary>
		private void btnDeleteTask_Click(object sender, RoutedEventArgs e) {
			// The tree holds only SubListModel items, so a null SelectedItem here means nothing is
			// selected.
			if ((tvList.SelectedItem is SubListModel) && lstBoxTasks.SelectedItem is ToDoTaskModel) {
				if (MessageBox.Show("Are you sure you want to delete\n'" + (lstBoxTasks.SelectedItem as ToDoTaskModel).TaskText + "'?'", 
				                    Globals.ProductName, 
				                    MessageBoxButton.YesNo, MessageBoxImage.Question) 
				                    == MessageBoxResult.Yes) {
              (tvList.SelectedItem as SubListModel).Tasks.Remove(lstBoxTasks.SelectedItem as ToDoTaskModel);
        }
     }
		}


		// ---
		// tvList (treeview) Code
		// ---
		#region treeview code

		/// <summary>
		/// Deletes the SubListModel item in the treeview
		/// </summary>
		private void treeContextDeleteSublist_Click(object sender, RoutedEventArgs e) {
			if (tvList.SelectedItem is SubListModel) {
				if (MessageBox.Show("Are you sure you want to delete\n'" + (tvList.SelectedItem as SubListModel).SubListName + "'\nand all tasks and sublists in it?",
				                    Globals.ProductName,
				                    MessageBoxButton.YesNo, MessageBoxImage.Question)
				                    == MessageBoxResult.Yes) {
          object parent = FindSublistParent(toDo.ToDoList, tvList.SelectedItem as SubListModel);

          if (parent != null) {
            // Don't you hate lack of a common base class?
            if (parent is ToDoListModel) {
              (parent as ToDoListModel).SubLists.Remove(tvList.SelectedItem as SubListModel);
            } else if (parent is SubListModel) {
              (parent as SubListModel).SubLists.Remove(tvList.SelectedItem as SubListModel);
            }
          }
        }
      }
		}


		public object FindSublistParent(object searchRoot, SubListModel sublistToSearch) {
			ObservableCollection<SubListModel> sublists = null;
			if (searchRoot is ToDoListModel) {
				sublists = (searchRoot as ToDoListModel).SubLists;
			} else if (searchRoot is SubListModel) {
				sublists = (searchRoot as SubListModel).SubLists; 
			}

			foreach (SubListModel sublist in sublists) {
				if (sublist == sublistToSearch) {
					return searchRoot;
				} else if (sublist.SubLists.Count > 0) {
					object ret = FindSublistParent(sublist, sublistToSearch);
					if (ret != null) return ret;
				}
			}
			return null;
		}


		/// <summary>
		/// Renames a SubListModel selected in the treeview
		/// </summary>
		private void treeContextRenameSublist_Click(object sender, RoutedEventArgs e) {
			// Ensure the selected item is a SublistModel
			if (!(tvList.SelectedItem is SubListModel)) return;

			// Get a reference to the selected SublistModel
			SubListModel list = tvList.SelectedItem as SubListModel;

			// Setup the input form then display it
			RenameSubList input = new RenameSubList();
			// The dialog starts with the current name. The name is written back only on OK; Cancel
			// or closing the window leaves it unchanged.
			input.SubListName = list.SubListName;
			input.ShowDialog();

			// If user clicked OK, update the SublistModel name
			if (input.DialogResult == true) {
				list.SubListName = input.SubListName;
			}
		}


    /// <summary>
    /// Creates a new nested SublistModel
    /// </summary>
    private void treeContextNewSubList_Click(object sender, RoutedEventArgs e) {
      // Ensure the parent sublist is valid
      if (!(tvList.SelectedItem is SubListModel)) return;

      // Get the parent sublist
      SubListModel parentSublist = tvList.SelectedItem as SubListModel;

      // Configure a new sublist to insert into the parent
      SubListModel newSublist = new SubListModel();

      // Setup the input form
      RenameSubList input = new RenameSubList();
      // The dialog starts with the model's default name. The new list is attached only on OK, so
      // cancelling discards it.
      input.SubListName = newSublist.SubListName;
      input.ShowDialog();

      // If user clicked OK, insert the new SublistModel into the parent
      if (input.DialogResult == true) {
        newSublist.SubListName = input.SubListName;
        parentSublist.SubLists.Add(newSublist);
      }
    }

    /// <summary>
    /// Creates a new SubListModel (sibling)
    /// </summary>
    private void treeContextNewList_Click(object sender, RoutedEventArgs e) {
      // Get the sibling root so that we can insert the list properly
      object siblingRoot = null;
      // With nothing selected, the new list goes to the top level. Otherwise it becomes a sibling,
      // so it is added to the selected list's parent.
      if (!(tvList.SelectedItem is SubListModel)) {
        // If the user right-clicked on the ToDo master root item, consider the root array the sibling root
        siblingRoot = toDo.ToDoList;
      } else {
        SubListModel existingSublist = tvList.SelectedItem as SubListModel;
        siblingRoot = FindSublistParent(toDo.ToDoList, existingSublist);
      }

      // If we still do not have a valid root, cease and desist processing
      if (siblingRoot == null) return;

      // Configure the new list
      SubListModel newSubList = new SubListModel();
      
      // Setup the input form
      RenameSubList input = new RenameSubList();
      input.SubListName = newSubList.SubListName;
      input.ShowDialog();

      // If user clicked OK, insert the new SublistModel into the parent
      if (input.DialogResult == true) {
        newSubList.SubListName = input.SubListName;

        // Add the new sublist to the sibling root
        if (siblingRoot is SubListModel) {
          (siblingRoot as SubListModel).SubLists.Add(newSubList);
        } else if (siblingRoot is ToDoListModel) {
          (siblingRoot as ToDoListModel).SubLists.Add(newSubList);
        }
      }
    }

    /// <summary>
    /// Handles a mouse double-click on the tvList (treeview) of SubListModel items
    /// </summary>
    /// <remarks>
    /// Handling the event in the parent DataTemplate as 
    /// (Control as TextBlock).PreviewMouseDoubleClick
    /// only works when a previous 'Select the SubListModel' MouseSingleClick event is processed
    /// which causes the tvList.SelectedItem object to remain null
    /// </remarks>
    private void tvList_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
      // Acts on the item that the first click of the double-click selected.
      treeContextRenameSublist_Click(null, new RoutedEventArgs());
    }


    /// <summary>
    /// Capture essential keystrokes for dealing with SubListModel items
    /// </summary>
    private void tvList_KeyDown(object sender, KeyEventArgs e) {
      // Keys go through the same handlers as the menu, so Delete still asks for confirmation.
      if (e.Key == Key.Delete) {
        treeContextDeleteSublist_Click(null, new RoutedEventArgs());
      } else if (e.Key == Key.F2) {
        treeContextRenameSublist_Click(null, new RoutedEventArgs());
      }
    }

    /// <summary>
    /// If a SublistModel or ToDoTask is dropped into the SublistModel view, determines the correct action to take with it.
    /// </summary>
    private void tvList_Drop(object sender, DragEventArgs e) {
      // Drop only records what was dropped, where it landed and the chosen effect. DoDragDrop in
      // the PreviewMouseMove handlers blocks until this runs, then returns e.Effects and does the
      // actual move or copy using these fields.
      try {
        // Process a dropped sublist
        if (e.Data.GetDataPresent(typeof(SubListModel))) {
          draggedList = e.Data.GetData(typeof(SubListModel)) as SubListModel;

          Point mousePosition = e.GetPosition(tvList);
          this.targetList = GetItemAtLocation(tvList, mousePosition) as SubListModel;
          // Empty space means the top-level root, which is why targetList is typed object.
          if (this.targetList == null) this.targetList = toDo.ToDoList;


          if ((e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey) {
            e.Effects = DragDropEffects.Copy;
          } else {
            e.Effects = DragDropEffects.Move;
          }

        } else if (e.Data.GetDataPresent(typeof(ToDoTaskModel))) {
          // Process a dropped ToDoTask
          draggedTask = e.Data.GetData(typeof(ToDoTaskModel)) as ToDoTaskModel;

          Point mousePosition = e.GetPosition(tvList);
          // No root fallback: a task needs a SubListModel target.
          this.targetList = GetItemAtLocation(tvList, mousePosition) as SubListModel;

          // No targetList is acceptable in the case of a ToDoTaskModel being dropped
          // If the Control key is pressed, copy the task to the target list
          if ((e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey) {
            e.Effects = DragDropEffects.Copy;
          } else {
            e.Effects = DragDropEffects.Move;
          }
        }
			} catch {
			} finally {
				e.Handled = true;
			}
    }


    /// <summary>
    /// Gets the data from the point on the control
    /// </summary>
    private object GetItemAtLocation(TreeView treeView, Point location) {
      object result = null;
      // The hit is usually a TextBlock inside the item template. It inherits the TreeViewItem's
      // DataContext, so this yields the SubListModel under the cursor.
      DependencyObject visual = VisualTreeHelper.HitTest(treeView, location).VisualHit;
      if (visual is FrameworkElement) {
        result = (visual as FrameworkElement).DataContext;
      }
      return result;
    }

    /// <summary>
    /// If a SublistModel and ToDoTask is being dragged over the top of the TreeView, react appropriately
    /// </summary>
    private void tvList_DragOver(object sender, DragEventArgs e) {
      // Assume we will not drop anything in something that isn't meant for dropping
      e.Effects = DragDropEffects.None;

      // SublistModel settings... if the user is dragging a sublist
      if (e.Data.GetDataPresent(typeof(SubListModel))) {
        // Get the actual sublist object
        SubListModel currentList = e.Data.GetData(typeof(SubListModel)) as SubListModel;

        // Get the current position of the mouse
        Point mousePosition = e.GetPosition(tvList);
        object dstItem = GetItemAtLocation(tvList, mousePosition) as SubListModel;
        // As in Drop, empty space targets the top-level root.
        if (dstItem == null) dstItem = toDo.ToDoList;

        // Illegal actions on a SubListModel when dragging around in the sublist area
        if (dstItem != null &&
            (currentList == dstItem ||   // Don't allow dropping on self
             ((dstItem is SubListModel) && currentList.IsChild(dstItem as SubListModel)))  // Don't allow dropping in children
        ) {
          e.Effects = DragDropEffects.None;
        } else if ((e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey) {
          e.Effects = DragDropEffects.Copy;
        } else if ((e.KeyStates & DragDropKeyStates.LeftMouseButton) == DragDropKeyStates.LeftMouseButton) {
          e.Effects = DragDropEffects.Move;
        } 

      } else if (e.Data.GetDataPresent(typeof(ToDoTaskModel))) {
        // ToDoTaskModel settings... if the user is dragging a ToDoTask
        // ToDoTaskModel's may be dropped ON TOP OF any existing SubListModel ONLY
        ToDoTaskModel currentTask = e.Data.GetData(typeof(ToDoTaskModel)) as ToDoTaskModel;

        // Get the current position of the mouse
        Point mousePosition = e.GetPosition(tvList);
        SubListModel dstList = GetItemAtLocation(tvList, mousePosition) as SubListModel;

        // Get the source list for checking
        SubListModel srcList = tvList.SelectedItem as SubListModel;

        // Moving a task onto the list it is already in is refused, since it would be removed and
        // re-added. Copying into the same list is allowed and creates a duplicate.
        if (dstList == null || ((dstList == srcList) && (e.KeyStates & DragDropKeyStates.ControlKey) != DragDropKeyStates.ControlKey)) {
          e.Effects = DragDropEffects.None;
        } else if ((e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey) {
            e.Effects = DragDropEffects.Copy;
        } else if ((e.KeyStates & DragDropKeyStates.LeftMouseButton) == DragDropKeyStates.LeftMouseButton) {
            e.Effects = DragDropEffects.Move;
        }
      } else {
        e.Effects = DragDropEffects.None;
      }

      e.Handled = true;

      // Change background color of items to show what they can accept
      RecursiveSetBackground(tvList, null);

      // Get the current position of the mouse
      Point newPosition = e.GetPosition(tvList);
      IInputElement control = tvList.InputHitTest(newPosition);
      if (control != null && control is TextBlock && e.Effects != DragDropEffects.None) {
        (control as TextBlock).Background = Brushes.Green;
      }
    }

    /// <summary>
    /// Recurses through the TreeViewItem
    /// </summary>
    private void RecursiveSetBackground(DependencyObject obj, Brush brush) {
      // Sets the brush on every TextBlock in the subtree and does not look inside the TextBlocks
      // themselves.
      int count = VisualTreeHelper.GetChildrenCount(obj);
      for (int i = 0; i < count; i++) {
        DependencyObject child = VisualTreeHelper.GetChild(obj, i);
        if (child is TextBlock) {
          (child as TextBlock).Background = brush;
        } else {
          RecursiveSetBackground(child, brush);
        }
      }
      return;
    }

		/// <summary>
		/// Stores the mouse down position in click point on every TreeView click
		/// </summary>
		private void tvList_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			// Window-relative, matching the GetPosition(null) call in the move handlers. The list
			// box's PreviewMouseDown shares this field.
			clickPoint = e.GetPosition(null);
		}

		// MouseMove is used instead of MouseDrag because I wanted to suppress the cursor flickering at the beginning
		private void tvList_PreviewMouseMove(object sender, MouseEventArgs e) {
			// _isDragging is shared with the task list, so only one DoDragDrop runs at a time. For
			// example, with both minimums at 4, a move of 5 pixels right starts a drag, but 3
			// right and 3 down does not.
			if (!_isDragging && (e.LeftButton == MouseButtonState.Pressed)) {
				// Get the current mouse position
				Point mousePos = e.GetPosition(null);

				if (System.Math.Abs(mousePos.X - clickPoint.X) > SystemParameters.MinimumHorizontalDragDistance || System.Math.Abs(mousePos.Y - clickPoint.Y) > SystemParameters.MinimumVerticalDragDistance) {
					_isDragging = true;
					if (this.tvList.SelectedItem != null) {
						// Blocks until the drop ends. draggedList and targetList are filled in by
						// tvList_Drop during this call.
						DragDropEffects droppedDragEffect = DragDrop.DoDragDrop(this.tvList, this.tvList.SelectedItem as SubListModel, DragDropEffects.Copy | DragDropEffects.Move);
						// Drop records its target whatever DragOver showed, so self and descendant
						// targets are rejected again here.
						if (draggedList != null && targetList != null && draggedList != targetList && (
								((targetList is SubListModel) && !draggedList.IsChild(targetList as SubListModel)) ||   // Cant merge into any children
								(targetList is ToDoListModel)
								)
						) {
							// On a move, the list is detached from its old parent before a clone
							// is added. The original instance is never re-inserted, in either the
							// copy or the move case.
							if (droppedDragEffect == DragDropEffects.Move) {
								object parent = FindSublistParent(toDo.ToDoList, draggedList);
								if (parent is ToDoListModel) {
									(parent as ToDoListModel).SubLists.Remove(draggedList);
								} else if (parent is SubListModel) {
									(parent as SubListModel).SubLists.Remove(draggedList);
								}
							}
							if (targetList is SubListModel) {
								(targetList as SubListModel).SubLists.Add(draggedList.Clone() as SubListModel);
							} else if (targetList is ToDoListModel) {
								(targetList as ToDoListModel).SubLists.Add(draggedList.Clone() as SubListModel);
							}
						}
					}

					// Reset after every drag, including cancelled ones where Drop never ran, so
					// stale targets cannot carry into the next drag.
					this.targetList = null;
          this.draggedList = null;
					RecursiveSetBackground(tvList, null);
					_isDragging = false;
				}
			}
		}

		private void tvList_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
		}


		private object targetList = null;
		private SubListModel draggedList = null;

		private void tvList_GiveFeedback(object sender, GiveFeedbackEventArgs e) {
		}
		#endregion

		
		// --- 
		// lstBoxTasks (ToDoTask ListBox) Code
		// ---
		#region ToDoTask List Box

		/// <summary>
		/// Handles the user drag-and-drop the ToDoTasks in the ListBox
		/// </summary>
		/// <remarks>
		/// Also, it handles the special case of dragging a ToDoTask from one SublistModel onto
		/// another SublistModel by detecting the correct situation and moving the ToDoTask
		/// to the destination SublistModel and deleting it from its origin
		/// </remarks>
		#region drag and drop method for task list box


		private void lstBoxTasks_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			clickPoint = e.GetPosition(null);
		}

		// MouseMove is used instead of MouseDrag because I wanted to suppress the cursor flickering at the beginning
		private void lstBoxTasks_PreviewMouseMove(object sender, MouseEventArgs e) {
			if (!_isDragging && (e.LeftButton == MouseButtonState.Pressed)) {
				// Get the current mouse position
				Point mousePos = e.GetPosition(null);

				if (System.Math.Abs(mousePos.X - clickPoint.X) > SystemParameters.MinimumHorizontalDragDistance || System.Math.Abs(mousePos.Y - clickPoint.Y) > SystemParameters.MinimumVerticalDragDistance) {
					_isDragging = true;
					if (this.lstBoxTasks.SelectedItem != null) {
						// Same pattern as the tree: this blocks until tvList_Drop has set
						// draggedTask, targetList and the returned effect.
						DragDropEffects droppedDragEffect = DragDrop.DoDragDrop(this.lstBoxTasks, this.lstBoxTasks.SelectedItem as ToDoTaskModel, DragDropEffects.Copy | DragDropEffects.Move);
						if (draggedTask != null && targetList != null && (
	             ((targetList is SubListModel) && (tvList.SelectedItem as SubListModel) != targetList) ||
							  droppedDragEffect == DragDropEffects.Copy)) {
							if (droppedDragEffect == DragDropEffects.Move) {
								SubListModel currentList = tvList.SelectedItem as SubListModel;
								// The original is removed from the list shown in the task box, and
								// a clone goes to the target.
								currentList.Tasks.Remove(draggedTask);
							} 
							(targetList as SubListModel).Tasks.Add(draggedTask.Clone() as ToDoTaskModel);
						}
					}

					// Cleared so the next drag starts without leftover state.
					this.targetList = null;
					this.draggedTask = null;
					RecursiveSetBackground(tvList, null);
					_isDragging = false;
				}
			}
		}

		private bool _isDragging = false;

		private ToDoTaskModel draggedTask = null;

		#endregion
		#endregion


		// ---
		#region contextMenu code

    private void tasksContextNewTask_Click(object sender, RoutedEventArgs e) {
 	    // Ensure the sublist in the context menu's parent tree view is valid
      if (!(tvList.SelectedItem is SubListModel)) return;

      // Get the parent sublist
      SubListModel list = tvList.SelectedItem as SubListModel;

      // Create and populate a new task
      ToDoTaskModel newTask = new ToDoTaskModel();
      // Added straight away with fixed text; no dialog is shown.
      newTask.TaskText = "New Task";

      // Insert task into list
      list.Tasks.Add(newTask);
    }
		#endregion
	}
}
