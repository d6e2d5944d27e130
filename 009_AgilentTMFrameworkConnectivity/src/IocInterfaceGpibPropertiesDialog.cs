namespace Agilent.TMFramework.Connectivity
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	/// <summary>
	/// Properties dialog for a GPIB interface.
	/// </summary>
	public class IocInterfaceGpibPropertiesDialog : IocInterfacePropertiesDialog
	{

		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		//	Constructors
		//		Class Constructors
		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		#region Constructors (1 overload)
		
		// ===============================================================
		//	Class Constructors
		// ===============================================================

		protected const	int	MinBoardNumberToDisplay = 0;
		/// <summary>
		/// The loop in FillAvailableBoardNumbers treats this bound as exclusive, so the list offers
		/// boards 0 to 99.
		/// </summary>
		protected const int MaxBoardNumberToDisplay = 100;

        private System.ComponentModel.IContainer components;
		
		public IocInterfaceGpibPropertiesDialog() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public IocInterfaceGpibPropertiesDialog(IocElement element, IocModel model, ApplicationServices services) : base (element, model, services)
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#endregion Constructors
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceGpibPropertiesDialog));
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            // 
            // IocInterfaceGpibPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DialogActionVisible = true;
            this.Name = "IocInterfaceGpibPropertiesDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        // ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		//	Public Operations
		//		Operations available for clients of the IocInterfaceGpibPropertiesDialog
		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||

		#region Public Operations (6 Overloads)
		// ===============================================================
		// Public Member Functions
		// ===============================================================
		/// <summary>
		/// Update the contents of the properties dialog based on current state of the element/model
		/// </summary>
		public override void UpdatePropertiesDialog()
		{
			base.UpdatePropertiesDialog();
		}
		
		/// <summary>
		/// Update the Iossc element based on the current state of the dialog
		/// </summary>
		public override void UpdateIocElement()
		{
			base.UpdateIocElement();
		}

		/// <summary>
		/// Lists every free board number plus myNumber, so the element's own board still appears
		/// even though it counts as taken.
		/// </summary>
		public void FillAvailableBoardNumbers(ComboBox combo, int myNumber)
		{
			// Cleared first so repeated calls do not add duplicate entries.
			combo.Items.Clear();
			for (int i=MinBoardNumberToDisplay; i<MaxBoardNumberToDisplay; i++)
			{
				if ((i == myNumber) || IocUtility.BoardNumberAvailable(i))
				{
                    string itemString = this.Format488BoardNumber(i);
					combo.Items.Add(itemString);
				}
			}
		}

        public string Format488BoardNumber(int myNumber)
        {
            // For example, 7 becomes "7 (GPIB7)". ParseFormattedBoardNumber reads this format
            // back.
            string retval = string.Format("{0} (GPIB{0})", myNumber);
            return retval;
        }

		public int GetSelectedBoardNumber(ComboBox boardCombo)
		{
			if (boardCombo == null)
			{
				return -1;
			}
			// No items selected
			if (boardCombo.SelectedIndex < 0)
			{
				return -1;
			}
            string selectedString = boardCombo.SelectedItem.ToString();
            int boardNumber = this.ParseFormattedBoardNumber(selectedString);
            return boardNumber;
		}

        /// <summary>
        /// Reads the number before the first '(', so "7 (GPIB7)" gives 7. Text without '(' is
        /// parsed whole. Returns -1 for empty or non-numeric text.
        /// </summary>
        public int ParseFormattedBoardNumber(string boardString)
        {
            int parenIndex = boardString.IndexOf('(');
            string substring = string.Empty;
            if (parenIndex >= 0)
            {
                substring = boardString.Substring(0, parenIndex).Trim();
            }
            else
            {
                substring = boardString.Trim();
            }
            int retval = -1;
            if (substring.Length == 0)
            {
                return retval;
            }
            try
            {
                // A parse failure is swallowed and retval stays -1.
                retval = int.Parse(substring);
            }
            catch
            {
            }
            return retval;
        }


		/// <summary>
		/// Returns -1 when the combo is null, nothing is selected, or the text does not parse.
		/// Parse failures are logged, not thrown.
		/// </summary>
		public int GetSelectedBusAddress(ComboBox busCombo)
		{
			if (busCombo == null)
			{
				return -1;
			}
			// No items selected
			if (busCombo.SelectedIndex < 0)
			{
				return -1;
			}
			int retval = -1;
			
			try
			{
                retval = Int32.Parse(busCombo.SelectedItem.ToString().Trim());
			}
		    
			catch (System.ArgumentNullException argNullEx)
			{
                // Log cases where a Null argument is passed to Parse
                IoLog.Error(String.Format("Trying to parse a Null argument. Exception message: {0}",
                                              argNullEx.Message),
								"IocInterfaceGpibPropertiedDialog.GetSelectedBusAddress");
			}
        
			catch (System.FormatException formatEx)
			{
				// Log cases where the incorrect format is passed to Parse
                IoLog.Error(String.Format("Format exception, parameter was {0}. Exception message {1}",
                                              busCombo.SelectedItem, formatEx.Message),
								"IocInterfaceGpibPropertiedDialog.GetSelectedBusAddress");
			}


			catch (System.OverflowException overflowEx)
			{
				// Log cases where the number that is passed to Parse is too large
				//		 or too small
                IoLog.Error(String.Format("Overflow exception, parameter was {0}. Exception message {1}",
                                              busCombo.SelectedItem, overflowEx.Message),
								"IocInterfaceGpibPropertiedDialog.GetSelectedBusAddress");
			}
        
			return retval;
		}

		/// <summary>
		/// Set the conflict state on the error provider to reflect whether the selected
		/// board number is in use by Agilent or non-Agilent iogpib32nmo.
		/// </summary>
		/// <param name="boardNumber">the currently selected board number</param>
		/// <param name="errorProvider">the errorProvider to display</param>
		/// <param name="myControl">the control to put up the error for</param>
		public void SetBoardNumberConflictState(int boardNumber , ErrorProvider errorProvider, Control myControl)
		{
			// A message is set only when a non-Agilent board already uses this number. Otherwise
			// the empty string clears any error shown on the control.
			bool doesNonAgilent488BoardExist = IocUtility.DoesNonAgilent488BoardExist(boardNumber);
			string conflictString = string.Empty;
			if (doesNonAgilent488BoardExist)
			{
				// The wording depends on which stack is currently enabled.
				if (IocUtility.Agilent488EnableState)
				{
					conflictString = ResMgr.GetString("InterfaceGpib_BoardNumberConflictMessage_UseAgilent");
				}
				else
				{
					conflictString = ResMgr.GetString("InterfaceGpib_BoardNumberConflictMessage_Use3rdParty");
				}
			}

			errorProvider.SetError(myControl, conflictString);
		}


		#endregion Public Operations

	}
}
