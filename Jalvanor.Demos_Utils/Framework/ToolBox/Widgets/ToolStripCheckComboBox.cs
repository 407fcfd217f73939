/*
 * Hosts a CheckedListBox in a tool strip and exposes the list and its Items collection, so entries
 * can be edited as strings in the designer.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    [DefaultProperty("Items"), ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripCheckComboBox : ToolStripControlHost
    {
        /// <summary>
        /// Instantiates a new Combobox
        /// </summary>
        public ToolStripCheckComboBox()
            : base(new CheckedListBox())
        {
            // CheckOnClick makes a single click toggle the check, rather than selecting first and
            // checking on a second click.
            InternalListBox.CheckOnClick = true;
        }

        /// <summary>
        /// Gets access to the underlying ListBox
        /// </summary>
        public CheckedListBox InternalListBox
        {
            // The hosted control is always the CheckedListBox passed to the base constructor, so
            // the cast succeeds.
            get { return base.Control as CheckedListBox; }
        }

        /// <summary>
        /// Gets access to the items collection
        /// </summary>
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(@"System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public CheckedListBox.ObjectCollection Items
        {
            get
            {
                // Returns the live collection, so changes go straight into the hosted list.
                return this.InternalListBox.Items;
            }
        }

    }
}
