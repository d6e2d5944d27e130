/*
 * Turns a list of VISA resource analysis records into one DataTable, held in a DataSet, that backs
 * the open dialog grid, with one row per instrument or socket resource. A constructor creates the
 * table and its column schema, then converts each record: the manager becomes a localized name,
 * aliases shrink to a short multi-line string, the status symbol becomes a bitmap from an
 * ImageList, and the find-resource flag becomes a localized yes or no. AddRow passes its values by
 * position, so its array must follow the column order set in InitializeTableSchema. Static GetRow
 * helpers let holders of the table read values back from a row by column name.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace Agilent.TMFramework.Connectivity
{
    public class VisaOpenRollup
    {
        #region Public Column Names
        /// <summary>
        /// Name of the one table; the column constants below are the keys used both when building
        /// rows and in the GetRow helpers.
        /// </summary>
        public const string DTName = "VORecords";

        public const string IDCol = "IDCol";
        public const string VisaRecordIndexCol = "VisaRecordIndexCol";
        public const string VisaIdCol = "Device";
        public const string RelatedVisaIdCol = "RelatedVisaIdCol";
        public const string VisaAliasCol = "Alias";
        public const string VisaManagerCol = "Manager";
        public const string ViFindRsrcCol = "Reported";
        public const string ShortDiscussionCol = "Discussion";
        public const string DetailDiscussionCol = "Detail";
        public const string StatusIconCol = "StatusIcon";
        public const string StatusMesssageCol = "StatusMesssageCol";
        public const string ReachableCol = "ReachableCol";
        public const string IndicatedStatusCol = "IndicatedStatusCol";
        public const string ComputerStandardCol = "ComputerStandardCol";
        public const string CollisionStateCol = "CollisionStateCol";
        public const string Button1NameCol = "Button1NameCol";
        public const string Button1ActionCol = "Button1ActionCol";
        public const string Button2NameCol = "Button2NameCol";
        public const string Button2ActionCol = "Button2ActionCol";
        #endregion

        #region private data
        /// <summary>
        /// Owner of _dt; both are exposed through the accessors, so callers see the same objects
        /// the rows were added to.
        /// </summary>
        private DataSet _ds;
        private DataTable _dt;
        /// <summary>
        /// Manager text for records whose ManagedBy is neither of the two enum values handled in
        /// CreateRows; empty with the parameterless constructor.
        /// </summary>
        private string _primaryVisaName = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// This constructor is the empty set.  Its only to be used when the users are resetting their system
        /// </summary>
        public VisaOpenRollup()
        {
            // Gives a table with the full schema but no rows.
            _ds = new DataSet();
            _dt = _ds.Tables.Add(DTName);
            
            InitializeTableSchema();
        }

        /// <summary>
        /// This constructor takes the analysisData and some imagery and creates the appropriate 
        /// rows for the open dialog grid
        /// </summary>
        /// <param name="analysisData"></param>
        /// <param name="statusImages"></param>
        /// <param name="primaryVisaManufacturerName"></param>
        public VisaOpenRollup(List<VisaOpenRollupStruct> analysisData, ImageList statusImages, string primaryVisaManufacturerName)
        {
            _ds = new DataSet();
            _dt = _ds.Tables.Add(DTName);
            _primaryVisaName = primaryVisaManufacturerName;

            // The schema has to exist before CreateRows, because AddRow fills columns
            // positionally.
            InitializeTableSchema();
            CreateRows(analysisData, statusImages);
        }
        #endregion

        #region initialize and fill  machinery
        private void InitializeTableSchema()
        {
            // IDCol is the primary key, so each row's index must be unique; DataTable throws a
            // ConstraintException on a repeated value.
            DataColumn idCol = _dt.Columns.Add(IDCol, typeof(int));
            _dt.PrimaryKey = new DataColumn[] { idCol };

            // Columns are added in the exact order AddRow builds its object array; inserting or
            // moving one here shifts every later value into the wrong column or fails the type
            // check.
            _dt.Columns.Add(VisaIdCol, typeof(string));
            _dt.Columns.Add(RelatedVisaIdCol, typeof(string));
            _dt.Columns.Add(VisaAliasCol, typeof(string));
            _dt.Columns.Add(VisaManagerCol, typeof(string));
            _dt.Columns.Add(ViFindRsrcCol, typeof(string));
            _dt.Columns.Add(ShortDiscussionCol, typeof(string));
            _dt.Columns.Add(DetailDiscussionCol, typeof(string));

            _dt.Columns.Add(StatusIconCol, typeof(Bitmap));
            _dt.Columns.Add(StatusMesssageCol, typeof(string));
            _dt.Columns.Add(ReachableCol, typeof(bool));
            _dt.Columns.Add(IndicatedStatusCol, typeof(string));
            _dt.Columns.Add(ComputerStandardCol, typeof(bool));
            _dt.Columns.Add(CollisionStateCol, typeof(string));
            _dt.Columns.Add(Button1NameCol, typeof(string));
            _dt.Columns.Add(Button1ActionCol, typeof(string));
            _dt.Columns.Add(Button2NameCol, typeof(string));
            _dt.Columns.Add(Button2ActionCol, typeof(string));
        }

        private void CreateRows(List<VisaOpenRollupStruct> analysisData, ImageList statusImages)
        {
            // A null list leaves the table empty instead of throwing.
            if (analysisData == null)
                return;
            // index counts only rows actually added, so IDs stay consecutive when records are
            // skipped: an Instr, then a record of another class, then a Socket get IDs 0 and 1.
            int index = 0;
            foreach (VisaOpenRollupStruct vors in analysisData)
            {
                // Only Instr and Socket resources become rows; every other resource class is
                // dropped.
                if (vors.ResourceClass == VisaResource.ResourceClassEnum.Instr || vors.ResourceClass == VisaResource.ResourceClassEnum.Socket)
                {
                    string visaId = vors.ResourceDescriptor;
                    string relatedVisaId = vors.AlternateResourceDescriptor;
                    string visaAlias = GetAliasRepresentation(vors);
                    string visaManager = string.Empty;
                    // The two known managers get a localized label from ResMgr; any other value
                    // falls back to the manufacturer name passed to the constructor.
                    if (vors.ManagedBy == VisaRecord.ManagedByEnum.Agilent)
                        visaManager = ResMgr.GetString("VisaOpenDialog_ManagedbyACE");
                    else if (vors.ManagedBy == VisaRecord.ManagedByEnum.National)
                        visaManager = ResMgr.GetString("VisaOpenDialog_ManagedbyMAX");
                    else
                        visaManager = _primaryVisaName;
                    string shortDiscussion = vors.ShortDescription;
                    string detailDiscussion = vors.DetailDescription;
                    Bitmap statusIcon = GetIconBitmap(statusImages, vors.StatusSymbol);
                    string statusMesssage = vors.StatusDescription;
                    // Enum values are stored as their names, not their numbers.
                    string indicatedStatus = vors.ResourceStatus.ToString();
                    string collisionState = vors.CollisionState.ToString();

                    // Post-increment gives this row the current index and then advances it for the
                    // next kept record.
                    AddRow(index++,
                        visaId,
                        relatedVisaId,
                        visaAlias,
                        visaManager,
                        vors.VisibleInViFindRsrc,
                        shortDiscussion,
                        detailDiscussion,
                        statusIcon,
                        statusMesssage,
                        vors.ReachableFromMain,
                        indicatedStatus,
                        vors.ComputerStandardInterface,
                        collisionState,
                        vors.Button1Name,
                        vors.Button1Action,
                        vors.Button2Name,
                        vors.Button2Action);
                }
            }
        }

        /// <summary>
        /// Returns an empty string for a null or empty alias array. Up to five aliases are joined
        /// with \n; with more, only the first five are shown plus a count line, so 7 aliases give
        /// aliases 0 to 4 on five lines followed by "(2 more)".
        /// </summary>
        static private string GetAliasRepresentation(VisaOpenRollupStruct s)
        {
            // if multiple aliases, show the first several, then (xx more) at the end.
            StringBuilder sb = new StringBuilder();
            if (s.Aliases != null)
            {
                if (s.Aliases.Length > 0)
                {
                    sb.Append(s.Aliases[0]);

                    bool moreToSee = s.Aliases.Length > 5;
                    // This is zero or negative when there are five or fewer aliases, but it is
                    // read only when moreToSee is true.
                    int additionalCount = s.Aliases.Length - 5;

                    int iMax = moreToSee ? 5 : s.Aliases.Length;
                    for (int i = 1; i < iMax; i++)
                    {
                        sb.Append("\n");
                        sb.Append(s.Aliases[i]);
                    }// end for each except the first, and maybe last ones
                    if (moreToSee)
                        sb.Append(string.Format("\n({0} more)", additionalCount));
                }// end if there exist aliases to show
            }// end if aliasesExist
            return sb.ToString();
        }

        /// <summary>
        /// Returns null when no ImageList is given or the status is None. Ok maps to image 0,
        /// Problem to 1, Warning to 2, and Unknown or any unlisted value to 5, so the list needs at
        /// least six images or the indexer throws.
        /// </summary>
        static private Bitmap GetIconBitmap(ImageList statusImages, VisaOpenRollup.DisplayedStatus status)
        {
            if (statusImages == null)
                return null;

            Bitmap bm;
            switch (status)
            {
                case DisplayedStatus.None:
                    bm = null;
                    break;

                case DisplayedStatus.Ok:
                    bm = (Bitmap)statusImages.Images[0];
                    break;

                case DisplayedStatus.Problem:
                    bm = (Bitmap)statusImages.Images[1];
                    break;

                case DisplayedStatus.Unknown:
                    bm = (Bitmap)statusImages.Images[5];
                    break;

                case DisplayedStatus.Warning:
                    bm = (Bitmap)statusImages.Images[2];
                    break;

                default:
                    bm = (Bitmap)statusImages.Images[5];
                    break;
            }
            return bm;
        }
        #endregion
        #region WORKER FUNCTIONS

        /// <summary>
        /// Public, so callers can add rows of their own, but index must not repeat an IDCol value
        /// already in the table. The inViFindRsrc flag is stored as a localized yes or no string in
        /// the Reported column, not as a bool.
        /// </summary>
        public void AddRow(int index, string visaId, string relatedVisaId, string visaAlias, string visaManager,
            bool inViFindRsrc, string shortDiscussion,
            string detailDiscussion, Bitmap statusIcon, string statusMessage, bool reachable, string indicatedStatus, 
            bool computerStandard, string collisionState, string button1Name, string button1Action, string button2Name, string button2Action)
        {
            if (_dt == null)
                return;

            // Starts from the yes text and switches to no only when the flag is false.
            string yesNo = ResMgr.GetString("VisaOpenDialog_ViFindRsrcYes");
            if (inViFindRsrc == false)
                yesNo = ResMgr.GetString("VisaOpenDialog_ViFindRsrcNo");
            // The elements line up one to one with InitializeTableSchema: 18 values for 18
            // columns, with yesNo in the Reported position.
            object[] myArray = new object[] { index, visaId, relatedVisaId, visaAlias, visaManager, yesNo, shortDiscussion, 
                detailDiscussion, statusIcon, statusMessage, reachable, indicatedStatus, computerStandard, collisionState, button1Name, button1Action, button2Name, button2Action  };
            _dt.Rows.Add(myArray);
        }

        #endregion

        #region Accessors
        /// <summary>
        /// Same DataSet that holds DataTable, so edits made through either are seen by both.
        /// </summary>
        public DataSet DataSet
        {
            get { return _ds; }
        }

        public DataTable DataTable
        {
            get { return _dt; }
        }

        #endregion
        #region Parsing Utility Methods -- To be returned to the people who are holding the dataset

        /// <summary>
        /// The GetRow helpers look up by column name, so they do not depend on the order in which a
        /// grid shows the columns; ToString turns a DBNull cell into an empty string.
        /// </summary>
        public static string GetRowVisaId(DataRow row)
        {
            return row[VisaIdCol].ToString();
        }

        public static string GetRowRelatedVisaId(DataRow row)
        {
            return row[RelatedVisaIdCol].ToString();
        }

        public static string GetRowVisaAlias(DataRow row)
        {

            return row[VisaAliasCol].ToString();
        }

        /// <summary>
        /// Detail text may hold literal backslash-n pairs; they become real line breaks before the
        /// text is returned.
        /// </summary>
        public static string GetRowDetailedDiscussion(DataRow row)
        {
            string tempString = row[DetailDiscussionCol].ToString();
            return ExpandNewLines(tempString);
        }

        public static string GetRowStatusMessage(DataRow row)
        {
            return row[StatusMesssageCol].ToString();
        }

        public static Bitmap GetRowStatusIcon(DataRow row)
        {
            // as yields null instead of throwing when the cell holds no bitmap, as for rows whose
            // status was None.
            Bitmap bmp = row[StatusIconCol] as Bitmap;
            return bmp;
        }

        public static string GetRowButton1Name(DataRow row)
        {
            return row[Button1NameCol].ToString();
        }

        public static string GetRowButton1Action(DataRow row)
        {
            return row[Button1ActionCol].ToString();
        }

        public static string GetRowButton2Name(DataRow row)
        {
            return row[Button2NameCol].ToString();
        }


        public static string GetRowButton2Action(DataRow row)
        {
            return row[Button2ActionCol].ToString();
        }

        #endregion

        #region WORKER FUNCTIONS
        /// <summary>
        /// This function takes in a string and returns a string with all new lines represented by a custom new line
        /// </summary>
        /// <param name="text"> The string to expand on</param>
        /// <returns> A terminal string with acutal new lines represented </returns>
        private static string ExpandNewLines(string text)
        {
            // For the literal text a\nb the first marker is found at 1, "a" is appended with a
            // line break, the rest becomes "b", and the result is "a", a newline, then "b"; text
            // with no marker comes back unchanged.
            StringBuilder msg = new StringBuilder();
            //replace the handmade funtion \n with a return

            string tempString = text;
            int newLineIndex = tempString.IndexOf("\\n");
            while (newLineIndex >= 0)
            {
                msg.AppendLine(tempString.Substring(0, newLineIndex));
                // Removing newLineIndex + 2 characters drops the text already copied together with
                // both the backslash and the n, so the next search starts after the marker.
                tempString = tempString.Remove(0, newLineIndex + 2);
                newLineIndex = tempString.IndexOf("\\n");
            }

            msg.Append(tempString);

            return msg.ToString();
        }
        #endregion

        #region public enums

        /// <summary>
        /// These values only pick an icon in GetIconBitmap; the numbers are not ImageList
        /// positions, for example Ok is 2 but uses image 0.
        /// </summary>
        public enum DisplayedStatus
        {
            Unknown = 0,
            None = 1,
            Ok = 2,
            Warning = 3,
            Problem = 4
        }

        #endregion

    }
}
