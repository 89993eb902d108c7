/*
 * Wraps one font-info object as a row in a split view, with selection, indent and parent and child
 * links that form a tree. Expansion state is not kept in the row: it lives on the wrapped object
 * when that object is a FamilyDO. The hash code comes from the wrapped family or font when there
 * is one, and otherwise from ID.
 */
using System;
using System.Collections.Generic;
using Suitcase.DataObjects;

namespace Suitcase.FontPane.SplitView
{
    public class RowItem
    {
        /// <summary>
        /// Get or sets the BaseFontInfoDO
        /// </summary>
        public BaseFontInfoDO BaseFontInfo { get; set; }

        /// <summary>
        /// Get or sets the IsSelected
        /// </summary>
        public Boolean IsSelected { get; set; }

        /// <summary>
        /// Get or sets the IsExpanded
        /// </summary>
        public Boolean IsExpanded
        {
            // Reads false for anything that is not a FamilyDO, including a null BaseFontInfo. Only
            // families carry an expansion state.
            get
            {
                Boolean retVal = false;
                FamilyDO family = this.BaseFontInfo as FamilyDO;
                if (family != null)
                {
                    if (family.IsExpanded)
                    {
                        retVal = true;
                    }
                }
                return retVal;
            }
            set
            {
                // On a non-family row the assignment is dropped, so reading the property back
                // still gives false.
                FamilyDO family = this.BaseFontInfo as FamilyDO;
                if (family != null)
                {
                    family.IsExpanded = value;
                }
            }
        }

        public int Indent { get; set; }

        public String ID { get; set; }
        public override int GetHashCode()
        {
            // ID must be non-null, because its hash is taken before the type checks run. The ID
            // hash is kept only when BaseFontInfo is neither a FamilyDO nor a FontDO.
            int hashCode = this.ID.GetHashCode();

            FamilyDO family = BaseFontInfo as FamilyDO;
            if (family != null)
            {
                hashCode = family.GetHashCode();
            }
            else
            {
                FontDO font = BaseFontInfo as FontDO;
                if (font != null)
                {
                    hashCode = font.GetHashCode();
                }
            }

            return hashCode;
        }


        public RowItem Parent { get; set; }

        public List<RowItem> Children { get; set; }
    }
}
