using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WorkBench.UI.Configurator
{
    /// <summary>
    /// Small utility class for wrapping a small amount of logic around a combo box.
    /// <para>Provides an easy way to access the insistence of a generic type, on
    /// the selected index of the assigned combo box.</para>
    /// </summary>
    /// <typeparam name="T">A generic type</typeparam>
    public class ComboBoxMapper<T>
    {
        /// <summary>
        /// Access the generic type of the selected combobox.
        /// <para>Will throw an out of bounds exception if nothing is selected.</para>
        /// </summary>
        public T selectedItem
        {
            get
            {
                return this.GetFirstSelectedItemType();
            }
        }

        public bool SelectedItemIsNull
        {
            get
            {
                return this.cmb.SelectedItem == null;
            }
        }


        // Variables
        private ComboBox cmb = null;
        private List<ComboItem<T>> items = new List<ComboItem<T>>();

        /// <summary>
        /// Specify the combo box to assign an instance of this class to.
        /// </summary>
        /// <param name="cmb">The combo box to assign an instance of this class to.</param>
        public ComboBoxMapper(ComboBox cmb)
        {
            this.cmb = cmb;
        }

        /// <summary>
        /// Only the mapping list is cleared. The combo box keeps its old entries until
        /// AddItemsToCombobox runs again, and until then selectedItem can point past the list.
        /// </summary>
        public void ClearItems()
        {
            items.Clear();
        }

        /// <summary>
        /// Associates a description, which will be visible to the user, with a generic type.
        /// <para>Both are stored as a pair within a <b>ComboItem</b>. Said items are then assigned
        /// to a list for each use with a respective combo box.</para>
        /// </summary>
        /// <param name="description">Associates a description, which will be visible to the user, with a generic type.</param>
        /// <param name="itemType">The generic type to associated with to the given description.</param>
        public void AddItem(string description, T itemType)
        {
            // A single type is wrapped in a one-element array, so types[0] always exists for items
            // added this way.
            this.items.Add(new ComboItem<T>(description, new T[] { itemType }));
        }
        public void AddItem(string description, params T[] itemTypes)
        {
            // An empty array is accepted here, but GetFirstItemType then throws for that item,
            // while lookups by type simply skip it.
            this.items.Add(new ComboItem<T>(description, itemTypes));
        }

        /// <summary>
        /// Retrieves the description at the given index.
        /// <para>Will throw an out of bounds exception if index is invalid.</para>
        /// </summary>
        /// <param name="index">The index of the description to retrieve</param>
        /// <returns>The description at the given index</returns>
        public string GetDescription(int index)
        {
            return this.items[index].description;
        }

        /// <summary>
        /// Retrieves the generic type at the given items index.
        /// <para>Will throw an out of bounds exception if index is invalid.</para>
        /// </summary>
        /// <param name="index">The index of the generic type to retrieve</param>
        /// <returns>The generic type at the given index</returns>
        private T GetFirstItemType(int index)
        {
            return this.items[index].types[0];
        }
        private T GetFirstSelectedItemType()
        {
            // SelectedIndex is -1 when nothing is selected, so this throws. Check
            // SelectedItemIsNull first.
            return this.GetFirstItemType(this.cmb.SelectedIndex);
        }
        public T GetSpecificItemType(int itemIndex, int typeIndex)
        {
            return this.items[itemIndex].types[typeIndex];
        }

        /// <summary>
        /// Finds the index of the first item containing the given generic type
        /// </summary>
        /// <param name="matchType">Generic type to find</param>
        /// <returns>The index of the generic type found, or -1 if not found</returns>
        public int GetItemIndexOf(T matchType)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                // Items are searched in the order they were added, and the first item holding the
                // type wins. A type listed under several descriptions always resolves to the
                // earliest one.
                foreach (T type in this.items[i].types)
                {
                    // Equals is called on the stored value, so a null element in types throws
                    // NullReferenceException when T is a reference type.
                    if (type.Equals(matchType))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }
        public bool ContainsType(T matchType)
        {
            return this.GetItemIndexOf(matchType) != -1;
        }

        /// <summary>
        /// Attempts to select an item in the combo box containing the given generic type.
        /// </summary>
        /// <param name="matchType">Generic type find</param>
        /// <returns>True if a match was anywhere in the list</returns>
        public bool Select(T matchType)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                foreach (T type in this.items[i].types)
                {
                    if (type.Equals(matchType))
                    {
                        // Setting SelectedIndex raises the combo box's selection events when the
                        // index changes.
                        this.cmb.SelectedIndex = i;
                        return true;
                    }
                }
            }

            return false;
        }
        public bool Select_NullIfNotFound(T matchType)
        {
            if (!this.Select(matchType))
            {
                // Clearing SelectedItem gives the combo box no selection, so selectedItem will
                // throw until something is selected again.
                this.cmb.SelectedItem = null;
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Retrieves a list of all the descriptions
        /// </summary>
        private string[] GetAllDescriptions()
        {
            string[] descs = new string[this.items.Count];
            for (int i = 0; i < this.items.Count; i++)
            {
                descs[i] = this.items[i].description;
            }

            return descs;
        }
        public void AddItemsToCombobox()
        {
            // The combo box is refilled from the list, so its indices match the list's indices
            // again.
            this.cmb.Items.Clear();
            this.cmb.Items.AddRange(GetAllDescriptions());
        }
    }

    /// <summary>
    /// Small utility class for use with the ComboBoxMapper class.
    /// <para>Associates a description, which will be visible to the user, with a generic type.</para>
    /// </summary>
    /// <typeparam name="T">A generic type</typeparam>
    public class ComboItem<T>
    {
        /// <summary>
        /// A description, which will be visible to the user.
        /// </summary>
        public string description;

        /// <summary>
        /// A generic type
        /// </summary>
        public T[] types;

        /// <summary>
        /// Packages a description with a generic type.
        /// </summary>
        /// <param name="description">A description, which will be visible to the user.</param>
        /// <param name="types">A generic type to associated with the given description.</param>
        public ComboItem(string description, T[] types)
        {
            this.description = description;
            this.types = types;
        }
    }
}
