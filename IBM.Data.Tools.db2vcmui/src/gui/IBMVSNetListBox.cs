/*
 * Wraps a WinForms ListBox in a user control. The list shows string labels, and a SortedList keyed
 * by those labels holds the caller's object for each entry. Add, remove, replace and move
 * operations update the list and the map together, and raise before/after events that carry the
 * mapped object and its index, so a host can mirror the order elsewhere. An optional registered
 * NumericUpDown shows the selected item's 1-based position: editing it moves the selected item,
 * and selection changes write back to it, with m_fromDirectContact stopping the two from
 * re-triggering each other. Duplicate labels are rejected by default, with an optional callback
 * that can decide.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.eventargs;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vcmui.gui {
    [Guid("BD77F979-FEE7-4abc-BECE-8274EEE59BBE")]
    public partial class IBMVSNetListBox : System.Windows.Forms.UserControl {
        /// <summary>
        /// Move events fire once per single-slot swap, so moving an item several places raises them
        /// several times. Before events describe the neighbour being displaced and after events
        /// describe the moved item.
        /// </summary>
        public event EventHandler OnMoveUpListItemBefore;
        public event EventHandler OnMoveUpListItemAfter;
        public event EventHandler OnMoveDownListItemAfter;
        public event EventHandler OnMoveDownListItemBefore;
        public event EventHandler OnReplaceItemBefore;
        public event EventHandler OnReplaceItemAfter;
        public event EventHandler OnAddClickButton;
        public event EventHandler OnAddListItem;
        /// <summary>
        /// Its handler can veto a removal: returning false leaves the list and the map untouched.
        /// </summary>
        public event BoolReturnTypeEvent OnRemoveListItemBefore;
        public event EventHandler OnRemoveListItemAfter;
        public event EventHandler OnRemoveShuffleUp;
        public event EventHandler OnButtonClickMoveUpListItem;
        public event EventHandler OnButtonClickMoveDownListItem;
        public event EventHandler OnSelectedItemChanged;
        public event EventHandler OnNumericUpDownValueChanged;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ListBox m_IBMVSListBox;
        public System.Windows.Forms.Button ItemMoveDownButton;
        public System.Windows.Forms.Button ItemMoveUpButton;
        public System.Windows.Forms.Button ListBoxItemRemoverButton;
        public System.Windows.Forms.Button ListBoxItemAdderButton;
        private System.Windows.Forms.Label m_IBMVSListBoxLabel;
        /// <summary>
        /// Maps each displayed label to the caller's object. Keys are the exact strings shown in
        /// the list, so a label change must also re-key this map (see ReplaceTheListBoxEntry).
        /// </summary>
        private SortedList m_listBoxObjects;
        private bool m_duplicateNotAllowed = true;
        private NumericUpDown m_NumericUpDownControl = null;
        /// <summary>
        /// Cleared only while setTheNumericUpDownValue writes the numeric control, so that the
        /// ValueChanged that write raises is not taken as a user request to move the item.
        /// </summary>
        private bool m_fromDirectContact = true;
        private DuplcateItemEncountered _duplicateItemNotification = null;
        /// <summary>
        /// Set while an entry's text is replaced, so the list's SelectedIndexChanged does not
        /// re-notify listeners or re-sync the numeric control.
        /// </summary>
        private bool m_ignoreSelectedIndexChangedEvent =false;

        /// <summary>
        /// Lets a subscriber answer the event; OnRemoveListItemBefore uses the result as permission
        /// to proceed.
        /// </summary>
        public delegate bool BoolReturnTypeEvent(Object sender, IBMVSNetEventArgs arg);

        public delegate bool DuplcateItemEncountered(Object sender, string key);


        public IBMVSNetListBox() {
        // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Applies the IME-mode helper to this control after the designer has created the child
            // controls, so it must come after InitializeComponent.
            IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);
            m_listBoxObjects = new SortedList();

            // Button captions come from localized resources and replace whatever the designer set.
            AddButtonText = IBM.Data.DB2.CNLS.loadString("CTL_ADD_BTN_LBL_TEXT");
            RemoveButtonText = IBM.Data.DB2.CNLS.loadString("CTL_REMOVE_BTN_LBL_TEXT");

        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public string ListBoxLabel {
            get {
                return m_IBMVSListBoxLabel.Text;
            }
            set {
                m_IBMVSListBoxLabel.Text = value;
            }
        }

        /// <summary>
        /// The setter swaps the map without touching the displayed items, so a new map must hold a
        /// key for every label shown or GetTheObject returns null for those entries.
        /// </summary>
        public SortedList ListBoxItemObjectCollection {
            get {
                return m_listBoxObjects;
            }
            set {
                m_listBoxObjects = value;
            }
        }

        /// <summary>
        /// Duplicate entries are NOT allowed by default
        /// </summary>
        public bool DuplicateNotAllowed {
            get {
                return m_duplicateNotAllowed;
            }
            set {
                m_duplicateNotAllowed = value;
            }
        }

        /// <summary>
        /// Hiding the Add/Remove buttons makes the list taller to use the space they occupied;
        /// showing them restores the shorter height.
        /// </summary>
        public void TurnOffTheMostBottomButtons(bool turnOff) {
            if (turnOff) {
                this.m_IBMVSListBox.Height = 244;
                this.ListBoxItemAdderButton.Visible = false;
                this.ListBoxItemRemoverButton.Visible = false;
            } else {
                this.m_IBMVSListBox.Height = 228;
                this.ListBoxItemAdderButton.Visible = true;
                this.ListBoxItemRemoverButton.Visible = true;
            }
        }

        public int SelectedListBoxItemIndex {
            get {
                return m_IBMVSListBox.SelectedIndex;
            }
            set {
                m_IBMVSListBox.SelectedIndex = value;
            }
        }

        public int NumberOfItemsInTheListBox {
            get {
                return m_IBMVSListBox.Items.Count;
            }
        }

        public string AddButtonText {
            get {
                return ListBoxItemAdderButton.Text;
            }
            set {
                ListBoxItemAdderButton.Text = value;
            }
        }

        public string RemoveButtonText {
            get {
                return ListBoxItemRemoverButton.Text;
            }
            set {
                ListBoxItemRemoverButton.Text = value;
            }
        }


        /// <summary>
        /// The null check covers a map set to null through ListBoxItemObjectCollection; the
        /// displayed items are cleared either way.
        /// </summary>
        public void Clear() {
            if (m_listBoxObjects!=null)
                m_listBoxObjects.Clear();

            m_IBMVSListBox.Items.Clear();
        }

        /// <summary>
        /// we use this method to avoid the event ping-pong handling problem.
        /// That means we need to take care of the issue on the dialog side. 
        /// </summary>
        public void RegisterNumericUpDownControl(NumericUpDown ctrl) {
            // Only one control is tracked; registering another replaces the reference, but the
            // handlers stay attached to the earlier control too.
            m_NumericUpDownControl = ctrl;
            m_NumericUpDownControl.TextChanged += new EventHandler(NumericUpDown_TextChanged);
            m_NumericUpDownControl.ValueChanged += new EventHandler(NumericUpDown_ValueChanged);
        }

        private void NumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            // Ignores value changes this class caused itself while syncing the control to the
            // selection.
            if (!m_fromDirectContact)
                return;

            takeCareOfTheNumericUpDownWidget();

            if (OnNumericUpDownValueChanged!= null)
                OnNumericUpDownValueChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Treats the numeric value as a 1-based position and moves the selected item there. For
        /// example, with the selection at index 1 (position 2) and a value of 5, index becomes 4
        /// and the item moves down 3 places; a value of 2 matches the current position and does
        /// nothing.
        /// </summary>
        private void takeCareOfTheNumericUpDownWidget() {
            if (m_NumericUpDownControl == null) return;            
            int index = Decimal.ToInt32(m_NumericUpDownControl.Value);

            // Values outside the control's own range are ignored, which keeps the move within the
            // list when Maximum equals the item count.
            if (index < m_NumericUpDownControl.Minimum || index > m_NumericUpDownControl.Maximum) return;

            if (index == (SelectedListBoxItemIndex + 1)) return;

            index = index - 1;

            // move down
            if (index > SelectedListBoxItemIndex) {                
                MoveTheListItemDown(index - SelectedListBoxItemIndex);
            } else {
            // move up
                MoveTheListItemUp(SelectedListBoxItemIndex - index);
            }
        }

        private void NumericUpDown_TextChanged(object sender, System.EventArgs e) {
            if (m_NumericUpDownControl.Value > m_NumericUpDownControl.Maximum) {
                m_NumericUpDownControl.Value = m_NumericUpDownControl.Maximum;
            } else if (m_NumericUpDownControl.Value < m_NumericUpDownControl.Minimum) {
                m_NumericUpDownControl.Value = m_NumericUpDownControl.Maximum;
            }
        }

        /// <summary>
        /// Moves the selected item offset places toward the top. The caller must keep the target
        /// within the list, as ItemMoveUpButton_Click does by refusing index 0.
        /// </summary>
        public void MoveTheListItemUp(int offset){
            _moveTheItemInTheList(offset, true);
        }

        /// <summary>
        /// Bubbles the selected item one slot per iteration by swapping it with its neighbour. For
        /// example, moving index 3 up by 2 first puts item 2 into slot 3 and the moved item into
        /// slot 2, then puts item 1 into slot 2 and the moved item into slot 1, and finally selects
        /// index 1. Items are cast to string, so the list must contain only strings.
        /// </summary>
        private void _moveTheItemInTheList(int offset, bool MOVE_UP) {
            int origIndex = m_IBMVSListBox.SelectedIndex;
            string origObj = (String)m_IBMVSListBox.SelectedItem;
            int i = origIndex;

            for (int c = 0; c < offset; c++) {
                if (MOVE_UP) {
                    i--;
                } else {
                    i++;
                }
                
                string itemtoSwap = (String)m_IBMVSListBox.Items[i];

                // The neighbour is written into the old slot before the moved item is written over
                // it, so neither value is lost mid-swap.
                m_IBMVSListBox.Items[origIndex] = itemtoSwap;

                if (OnMoveUpListItemBefore != null || OnMoveDownListItemBefore!=null) {
                    Object userObject = GetTheObject(itemtoSwap);

                    IBMVSNetEventArgs arg1 = new IBMVSNetEventArgs(userObject);
                    arg1.Index = origIndex;

                    if (MOVE_UP) {
                        if (OnMoveUpListItemBefore != null)
                            OnMoveUpListItemBefore(this, arg1);
                    }else{
                        if (OnMoveDownListItemBefore != null)
                            OnMoveDownListItemBefore(this, arg1);
                    }
                }

                m_IBMVSListBox.Items[i] = origObj;

                if (OnMoveUpListItemAfter != null || OnMoveDownListItemAfter != null) {
                    Object userObject = GetTheObject(origObj);

                    IBMVSNetEventArgs arg1 = new IBMVSNetEventArgs(userObject);
                    arg1.Index = i;

                    if (MOVE_UP) {
                        if (OnMoveUpListItemAfter != null)
                            OnMoveUpListItemAfter(this, arg1);
                    } else {
                        if (OnMoveDownListItemAfter != null)
                            OnMoveDownListItemAfter(this, arg1);
                    }
                }

                // The next swap starts from the slot the item has just reached.
                origIndex = i;
            }

            // force the sync
            m_IBMVSListBox.SelectedIndex = i;


        }

        public void MoveTheListItemDown(int offset) {
            _moveTheItemInTheList(offset, false);
        }

        /// <summary>
        /// Returns silently when the label is rejected as a duplicate. Otherwise it maps the label
        /// to o, appends it, enables the move buttons once there are two or more items, and selects
        /// the new entry last.
        /// </summary>
        public void AddToTheListBox(Object o, string displayedLabelId) {
            if (checkForDuplicate(displayedLabelId, false)) return;

            m_listBoxObjects.Add(displayedLabelId, o);
            m_IBMVSListBox.Items.Add(displayedLabelId);
            
            if (m_IBMVSListBox.Items.Count > 1) {
                ItemMoveDownButton.Enabled = true;
                ItemMoveUpButton.Enabled = true;
            }

            if(OnAddListItem != null) {
                OnAddListItem(this, EventArgs.Empty);                
            }

            this.ListBoxItemRemoverButton.Enabled = true;

            m_IBMVSListBox.SelectedItem = displayedLabelId;           
        }

        /// <summary>
        /// Relabels the selected entry and returns true when the new label was applied. It returns
        /// false when nothing is selected, or when the label is a duplicate, in which case the
        /// entry is reset to oldValue. A null oldValue means the selected item's text. displayOnly,
        /// a null newValue or an unchanged label only rewrites the list text and leaves the map
        /// alone.
        /// </summary>
        public bool ReplaceTheListBoxEntry(string newValue, string oldValue, bool displayOnly) {
            if (m_IBMVSListBox.SelectedIndex == -1  || m_IBMVSListBox.Items.Count == 0) return false;
            m_ignoreSelectedIndexChangedEvent = true;
            bool ret = true;

            if (oldValue == null) oldValue = (string)m_IBMVSListBox.SelectedItem;

            if (displayOnly || newValue == null || newValue.Equals(oldValue)) {
                _replaceTheListBoxEntry(newValue);
                m_ignoreSelectedIndexChangedEvent = false;
                return true;
            }

            if (checkForDuplicate(newValue, false)) {
                newValue = oldValue;
                ret = false;
            } else {
                object o = GetTheObject(oldValue);
                IBMVSNetEventArgs arg1;

                if (OnReplaceItemBefore != null) {
                    arg1 = new IBMVSNetEventArgs(o);
                    arg1.StringData = newValue;
                    OnReplaceItemBefore(this, arg1);                        
                }
                
                // SortedList keys cannot be renamed, so the object is removed under the old label
                // and re-added under the new one; the same object o is kept.
                m_listBoxObjects.Remove(oldValue);
                m_listBoxObjects.Add(newValue, o);

                if (OnReplaceItemAfter != null) {
                    arg1 = new IBMVSNetEventArgs(o);
                    arg1.StringData = newValue;
                    OnReplaceItemAfter(this, arg1);
                }

            }

            _replaceTheListBoxEntry(newValue);

            m_ignoreSelectedIndexChangedEvent = false;
            return ret;
        }

        public bool IgnoreSelectedIndexChanged {
            get {
                return m_ignoreSelectedIndexChangedEvent;
            }
            set {
                m_ignoreSelectedIndexChangedEvent = value;
            }
        }
        /// <summary>
        /// Always writes to the selected slot, so the selection must not change between the
        /// caller's check and this call.
        /// </summary>
        private void _replaceTheListBoxEntry(string newValue) {
            m_IBMVSListBox.Items[SelectedListBoxItemIndex] = newValue; 
        }

        /// <summary>
        /// Returns null both for a missing key and for a key mapped to null.
        /// </summary>
        public Object GetTheObject(string key) {
            int index = m_listBoxObjects.IndexOfKey(key);
            if (index ==-1) return null; // no such object

            Object o = m_listBoxObjects.GetByIndex(index);
            return o;
        }

        public SortedList ListOfObjects {
            get {
                return m_listBoxObjects;
            }
        }

 
        /// <summary>
        /// Adds nothing itself. It sets button state and raises OnAddClickButton, so the item is
        /// expected to arrive through AddToTheListBox, whose count check enables the move buttons
        /// again.
        /// </summary>
        private void ListBoxItemAdderButton_Click(object sender, System.EventArgs e) {
            if (m_IBMVSListBox.Items.Count < 2) {
                ItemMoveDownButton.Enabled = false;
                ItemMoveUpButton.Enabled = false;
            }
            
            this.ListBoxItemRemoverButton.Enabled = true;

            if (OnAddClickButton!=null)
                OnAddClickButton(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the selected entry from both the list and the map, then selects the item that
        /// took its place, or the new last item, or nothing. With four items and index 1 removed,
        /// the former items 2 and 3 now sit at 1 and 2, and OnRemoveShuffleUp fires for each with
        /// its new index.
        /// </summary>
        private void ListBoxItemRemoverButton_Click(object sender, System.EventArgs e) {
            int idx = m_IBMVSListBox.SelectedIndex;
            
            string s = (String)m_IBMVSListBox.SelectedItem;

            if (OnRemoveListItemBefore != null) {

                Object userObject = GetTheObject(s);
                IBMVSNetEventArgs arg = new IBMVSNetEventArgs(userObject);
                arg.StringData = s;

                // A false result from the handler cancels the removal before anything is changed.
                if (!OnRemoveListItemBefore(this,arg))
                    return;
            }

            m_IBMVSListBox.Items.RemoveAt(idx);
            m_listBoxObjects.Remove(s);

            if (m_IBMVSListBox.Items.Count > idx) {
                m_IBMVSListBox.SelectedIndex = idx;

                for(int i = idx; i <m_IBMVSListBox.Items.Count; i++){
                    
                    if (OnRemoveShuffleUp != null) {
                        s = (String)m_IBMVSListBox.Items[i];

                        Object userObject = GetTheObject(s);
                        IBMVSNetEventArgs arg1 = new IBMVSNetEventArgs(userObject);
                        arg1.StringData = s;
                        arg1.Index = i;

                        OnRemoveShuffleUp(this, arg1);
                    }
                }
                    
            } else if (m_IBMVSListBox.Items.Count != 0) {
                    m_IBMVSListBox.SelectedIndex = m_IBMVSListBox.Items.Count-1;
            }else{
                m_IBMVSListBox.SelectedIndex = -1;
                // An empty list resets the numeric control to 0 through setTheNumericUpDownValue,
                // whose empty-list branch allows a minimum of 0.
                setTheNumericUpDownValue(false);
            }

            if (m_IBMVSListBox.Items.Count == 0) {
                this.ListBoxItemRemoverButton.Enabled = false;
            }else if (m_IBMVSListBox.Items.Count < 2) {
                ItemMoveDownButton.Enabled = false;
                ItemMoveUpButton.Enabled = false;
            }

            if (OnRemoveListItemAfter != null) {
                Object userObject;

                // The after event reports the entry now selected, not the one removed; both fields
                // are null when the list is empty.
                if (m_IBMVSListBox.SelectedIndex != -1) {
                    s = (String)m_IBMVSListBox.SelectedItem;
                    userObject = GetTheObject(s);
                } else {
                    userObject = null;
                    s = null;
                }

                IBMVSNetEventArgs arg = new IBMVSNetEventArgs(userObject);
                arg.StringData = s;
                OnRemoveListItemAfter(this, arg);
            }
        }

        private void ItemMoveUpButton_Click(object sender, System.EventArgs e) {
            int tmp = m_IBMVSListBox.SelectedIndex;

            // Nothing to do at the top or without a selection, which also keeps
            // _moveTheItemInTheList from indexing -1.
            if (tmp == 0 || tmp == -1) return;

            MoveTheListItemUp(1);
            setTheNumericUpDownValue(false);

            if (OnButtonClickMoveUpListItem!=null)
                OnButtonClickMoveUpListItem(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Sets the numeric control to range 1..count and value index+1, or 0..0 when the list is
        /// empty. Every shown caller passes false, so m_fromDirectContact is false during the
        /// writes and true again afterwards, which keeps NumericUpDown_ValueChanged from moving
        /// items in response.
        /// </summary>
        private void setTheNumericUpDownValue(bool valueChangedCallback) {
            if (m_NumericUpDownControl == null) return;

            // Sometimes I have to do this...
            if (SelectedListBoxItemIndex == -1 && NumberOfItemsInTheListBox > 0 ){
                return;
            }

            m_fromDirectContact = valueChangedCallback;
            
            if(NumberOfItemsInTheListBox == 0)
                m_NumericUpDownControl.Minimum = 0;
            else
                m_NumericUpDownControl.Minimum = 1;

            // try to set the controller new parameters
            m_NumericUpDownControl.Maximum = (Decimal)NumberOfItemsInTheListBox;
            m_NumericUpDownControl.Value = (Decimal)(SelectedListBoxItemIndex + 1);            
            
            m_fromDirectContact = !valueChangedCallback;
        }

        private void ItemMoveDownButton_Click(object sender, System.EventArgs e) {
            int tmp = m_IBMVSListBox.SelectedIndex;

            // Nothing to do at the bottom or without a selection, which keeps the swap within the
            // list.
            if (tmp == -1 || tmp == m_IBMVSListBox.Items.Count - 1) return;
            MoveTheListItemDown(1);
            setTheNumericUpDownValue(false);

            if (OnButtonClickMoveDownListItem!=null)
                OnButtonClickMoveDownListItem(this,EventArgs.Empty);
        }

        private void m_IBMVSListBox_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Suppressed while ReplaceTheListBoxEntry rewrites the selected entry's text.
            if (m_ignoreSelectedIndexChangedEvent) return;

            if (OnSelectedItemChanged != null) {
                // Clearing the selection raises nothing; the numeric control is only re-synced
                // when there is a subscriber and a selection.
                if (m_IBMVSListBox.SelectedIndex != -1) {
                    string tmp = (String)m_IBMVSListBox.SelectedItem;

                    Object userObject = GetTheObject(tmp);
                    IBMVSNetEventArgs arg = new IBMVSNetEventArgs(userObject);
                    setTheNumericUpDownValue(false);
                    OnSelectedItemChanged(this, arg);
                }
            }
        }

        /// <summary>
        /// Returns true when the label must be rejected: duplicates are disallowed, the map already
        /// has the key, and either no callback is set or the callback returns true. A false from
        /// the callback lets the duplicate through. With ignoreCallBack set, any existing key is
        /// reported without asking the callback.
        /// </summary>
        private bool checkForDuplicate(string displayedLabelId, bool ignoreCallBack) {
            if (m_duplicateNotAllowed) {

                if (m_listBoxObjects.Contains(displayedLabelId)) {
                    if (ignoreCallBack) return true;

                    if (_duplicateItemNotification == null || _duplicateItemNotification(this, displayedLabelId))
                        return true;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Public check used without side effects: it never calls the duplicate callback.
        /// </summary>
        public bool CheckForDuplicate(string key) {
            return checkForDuplicate(key, true);
        }


        /// <summary>
        /// Delete on the inner list acts like the Remove button, including the
        /// OnRemoveListItemBefore veto and reselection.
        /// </summary>
        private void m_IBMVSListBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if(System.Windows.Forms.Keys.Delete.Equals(e.KeyData) && m_IBMVSListBox.SelectedIndex != -1){
                ListBoxItemRemoverButton_Click(sender,EventArgs.Empty);
            }
        }



        /// <summary>
        /// The same Delete handling applies when the key event reaches the user control itself.
        /// </summary>
        private void IBMVSNetListBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (System.Windows.Forms.Keys.Delete.Equals(e.KeyData) && m_IBMVSListBox.SelectedIndex != -1) {
                ListBoxItemRemoverButton_Click(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Exposes the private callback that checkForDuplicate consults; handlers are combined into
        /// one multicast delegate, whose result is the last handler's return value.
        /// </summary>
        public event DuplcateItemEncountered OnDuplcateItemEncountered {
            add {
                _duplicateItemNotification += value;
            }
            remove {
                _duplicateItemNotification -= value;
            }
        }
    }
}
