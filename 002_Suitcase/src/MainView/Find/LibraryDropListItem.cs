/*
 * Holds a library choice for the search-in drop-down: a display name, a restrict-to-selection flag
 * and the library IDs it covers. Equality and hashing go by value over all three, which lets
 * FindPanelHeader reselect a remembered item in a rebuilt list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Suitcase.MainView.Find
{
    class LibraryDropListItem
    {
        public LibraryDropListItem()
        {
            
        }

        /// <summary>
        /// LibraryIDs and Name must be non-null; ID order matters, so [1, 2] and [2, 1] differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool itemsAreEqual = false;
            LibraryDropListItem item = obj as LibraryDropListItem;

            if(item != null)
            {
                itemsAreEqual = LibraryIDs.SequenceEqual(item.LibraryIDs)
                                && Name == item.Name
                                && RestrictToSelection == item.RestrictToSelection;
            }

            return itemsAreEqual;
        }

        public override int GetHashCode()
        {
            // Starts at 19 and folds in each ID, then the name and the flag, multiplying by 31
            // each time; IDs [2, 3] give 19*31+2 = 591, then 591*31+3 = 18324. Overflow wraps in
            // C#'s default unchecked context.
            int hash = 19;

            foreach(int libraryID in LibraryIDs)
            {
                hash = hash * 31 + libraryID.GetHashCode();
            }
            hash = hash * 31 + Name.GetHashCode();
            hash = hash * 31 + RestrictToSelection.GetHashCode();

            return hash;
        }

        public override string ToString()
        {
 	         return this.Name;
        }

        public LibraryDropListItem(string name, Boolean restrictToSelection, IList<int> libraryIDs)
        {
            Name = name;
            RestrictToSelection = restrictToSelection;
            LibraryIDs = libraryIDs;
        }

        public string Name { get; set; }
        public Boolean RestrictToSelection { get; set; }
        public IList<int> LibraryIDs { get; set; }
    }
}
