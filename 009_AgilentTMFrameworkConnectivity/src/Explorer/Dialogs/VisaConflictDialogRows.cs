/*
 * Holds the display data for one row of a grid with a device name, an error bitmap name and ten
 * fixed column cells. Each cell carries a bitmap name, a visa string, a visible flag and a
 * message. Callers reach a cell either through the numbered properties Visa1…Visa10, which map to
 * cell indexes 0…9, or through the indexed get_/set_ methods for bitmap, visa and visibility. Both
 * routes read and write the same cell objects, so a value set one way is seen the other way. The
 * indexed methods accept only indexes 0 to 9. Outside that range they return a neutral value or do
 * nothing.
 */
using System.Resources;
using System.Windows.Forms;

using Agilent.TMFramework.Connectivity.Explorer;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	/// <summary>
	/// One grid row. The constructor creates every cell, so no accessor has to handle a missing
	/// cell.
	/// </summary>
	public class VisaConflictMgrGridRow
	{
		private string _device = string.Empty;
		/// <summary>
		/// Unlike _device this field has no initializer, so ErrorBitmap returns null until a caller
		/// sets it.
		/// </summary>
		private string _errorBitmap ;
		
		/// <summary>
		/// The column count is fixed at ten and matches the hand-written Visa1…Visa10 properties.
		/// Changing it also means adding or removing numbered properties, and it moves the bounds
		/// used by every indexed accessor.
		/// </summary>
		private const int MaxVisaColumns = 10;

		/// <summary>
		/// The array is created with all ten slots null. The constructor fills the slots before any
		/// property can be used.
		/// </summary>
		private VisaConflictMgrGridCell[] _cells = new VisaConflictMgrGridCell[MaxVisaColumns];


		public VisaConflictMgrGridRow()
		{
			// Fills every slot with a fresh cell, hidden and with empty strings, so a getter such
			// as Visa3 returns string.Empty instead of failing on a null element.
			for (int i = 0; i < MaxVisaColumns; i++)
			{
				_cells[i] = new VisaConflictMgrGridCell();
			}
		}

		public string Device
		{
			get { return _device; }
			set { _device = value; }
		}

		public string ErrorBitmap
		{
			get { return _errorBitmap; }
			set { _errorBitmap = value; }
		}
		
		/// <summary>
		/// Numbered properties are one-based while the array is zero-based: VisaN reads and writes
		/// _cells[N-1]. For example, Visa1 uses _cells[0] and Visa10 uses _cells[9].
		/// </summary>
		public string Visa1Bitmap
		{
			get { return _cells[0].Bitmap; }
			set { _cells[0].Bitmap = value; }
		}

		public string Visa1
		{
			get { return _cells[0].Visa; }
			set { _cells[0].Visa = value; }
		}

		public bool Visa1Visible
		{
			get { return _cells[0].Visible; }
			set { _cells[0].Visible = value; }
		}

		/// <summary>
		/// Message has no indexed get_/set_ pair, so the numbered VisaNMessage properties are the
		/// only way to reach a cell's message.
		/// </summary>
		public string Visa1Message
		{
			get { return _cells[0].Message; }
			set { _cells[0].Message = value; }
		}

		public string Visa2Bitmap
		{
			get { return _cells[1].Bitmap; }
			set { _cells[1].Bitmap = value; }
		}

		public string Visa2
		{
			get { return _cells[1].Visa; }
			set { _cells[1].Visa = value; }
		}

		public bool Visa2Visible
		{
			get { return _cells[1].Visible; }
			set { _cells[1].Visible = value; }
		}

		public string Visa2Message
		{
			get { return _cells[1].Message; }
			set { _cells[1].Message = value; }
		}

		public string Visa3Bitmap
		{
			get { return _cells[2].Bitmap; }
			set { _cells[2].Bitmap = value; }
		}

		public string Visa3
		{
			get { return _cells[2].Visa; }
			set { _cells[2].Visa = value; }
		}

		public bool Visa3Visible
		{
			get { return _cells[2].Visible; }
			set { _cells[2].Visible = value; }
		}

		public string Visa3Message
		{
			get { return _cells[2].Message; }
			set { _cells[2].Message = value; }
		}

		public string Visa4Bitmap
		{
			get { return _cells[3].Bitmap; }
			set { _cells[3].Bitmap = value; }
		}

		public string Visa4
		{
			get { return _cells[3].Visa; }
			set { _cells[3].Visa = value; }
		}

		public bool Visa4Visible
		{
			get { return _cells[3].Visible; }
			set { _cells[3].Visible = value; }
		}
		public string Visa4Message
		{
			get { return _cells[3].Message; }
			set { _cells[3].Message = value; }
		}

		public string Visa5Bitmap
		{
			get { return _cells[4].Bitmap; }
			set { _cells[4].Bitmap = value; }
		}

		public string Visa5
		{
			get { return _cells[4].Visa; }
			set { _cells[4].Visa = value; }
		}

		public bool Visa5Visible
		{
			get { return _cells[4].Visible; }
			set { _cells[4].Visible = value; }
		}
		
		public string Visa5Message
		{
			get { return _cells[4].Message; }
			set { _cells[4].Message = value; }
		}

		public string Visa6Bitmap
		{
			get { return _cells[5].Bitmap; }
			set { _cells[5].Bitmap = value; }
		}

		public string Visa6
		{
			get { return _cells[5].Visa; }
			set { _cells[5].Visa = value; }
		}

		public bool Visa6Visible
		{
			get { return _cells[5].Visible; }
			set { _cells[5].Visible = value; }
		}

		public string Visa6Message
		{
			get { return _cells[5].Message; }
			set { _cells[5].Message = value; }
		}

		public string Visa7Bitmap
		{
			get { return _cells[6].Bitmap; }
			set { _cells[6].Bitmap = value; }
		}

		public string Visa7
		{
			get { return _cells[6].Visa; }
			set { _cells[6].Visa = value; }
		}

		public bool Visa7Visible
		{
			get { return _cells[6].Visible; }
			set { _cells[6].Visible = value; }
		}

		public string Visa7Message
		{
			get { return _cells[6].Message; }
			set { _cells[6].Message = value; }
		}

		public string Visa8Bitmap
		{
			get { return _cells[7].Bitmap; }
			set { _cells[7].Bitmap = value; }
		}

		public string Visa8
		{
			get { return _cells[7].Visa; }
			set { _cells[7].Visa = value; }
		}

		public bool Visa8Visible
		{
			get { return _cells[7].Visible; }
			set { _cells[7].Visible = value; }
		}

		public string Visa8Message
		{
			get { return _cells[7].Message; }
			set { _cells[7].Message = value; }
		}

		public string Visa9Bitmap
		{
			get { return _cells[8].Bitmap; }
			set { _cells[8].Bitmap = value; }
		}

		public string Visa9
		{
			get { return _cells[8].Visa; }
			set { _cells[8].Visa = value; }
		}

		public bool Visa9Visible
		{
			get { return _cells[8].Visible; }
			set { _cells[8].Visible = value; }
		}

		public string Visa9Message
		{
			get { return _cells[8].Message; }
			set { _cells[8].Message = value; }
		}

		public string Visa10Bitmap
		{
			get { return _cells[9].Bitmap; }
			set { _cells[9].Bitmap = value; }
		}

		public string Visa10
		{
			get { return _cells[9].Visa; }
			set { _cells[9].Visa = value; }
		}
		
		public bool Visa10Visible
		{
			get { return _cells[9].Visible; }
			set { _cells[9].Visible = value; }
		}

		public string Visa10Message
		{
			get { return _cells[9].Message; }
			set { _cells[9].Message = value; }
		}

		/// <summary>
		/// An index outside 0..9 returns string.Empty instead of throwing. For example,
		/// get_visaBitmap(10) and get_visaBitmap(-1) both return an empty string.
		/// </summary>
		public string get_visaBitmap(int index)
		{
			if ((index < 0) || (index >= MaxVisaColumns))
			{
				return string.Empty ;
			}

			return _cells[index].Bitmap;
		}

		/// <summary>
		/// An out-of-range index is ignored silently, so no cell changes and the caller gets no
		/// signal.
		/// </summary>
		public void set_visaBitmap(int index, string name)
		{
			if ((index < 0) || (index >= MaxVisaColumns))
			{
				return ;
			}

			_cells[index].Bitmap = name;
		}

		/// <summary>
		/// An out-of-range index returns false, which is the same answer as for an existing cell
		/// that is hidden.
		/// </summary>
		public bool get_visaVisible(int index)
		{
			if ((index < 0) || (index >= MaxVisaColumns))
			{
				return false;
			}

			return _cells[index].Visible;
		}

		/// <summary>
		/// An out-of-range index leaves all cells unchanged, the same as the other indexed setters.
		/// </summary>
		public void set_visaVisible(int index, bool visible)
		{
			if ((index < 0) || (index >= MaxVisaColumns))
			{
				return;
			}

			_cells[index].Visible = visible;
		}

		/// <summary>
		/// An index outside 0..9 returns string.Empty, the same value as a cell whose visa was
		/// never set.
		/// </summary>
		public string get_visa(int index)
		{
			if ((index < 0) || (index >= MaxVisaColumns))
			{
				return string.Empty ;
			}

			return _cells[index].Visa;
		}

		public void set_visa(int index, string visa)
		{
			if ((index < 0) || (index >= MaxVisaColumns))
			{
				return ;
			}

			_cells[index].Visa = visa;
		}
	}

	/// <summary>
	/// Plain data holder with public fields. A new cell starts hidden and all its strings are
	/// empty, not null.
	/// </summary>
	public class VisaConflictMgrGridCell
	{
		public bool Visible = false;
		public string Bitmap = string.Empty;
		public string Visa = string.Empty;
		public string Message = string.Empty;
	}
}
