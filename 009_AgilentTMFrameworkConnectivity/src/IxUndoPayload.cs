using System;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Includes data needed for Undo
    /// </summary>
    class IxUndoPayload
    {
        /// <summary>
        /// The configured element that the undo operation restores or acts on.
        /// </summary>
        public IocElement Element;

        /// <summary>
        /// If true, UI will reboot on Undo
        /// </summary>
        public bool Reboot;

        /// <summary>
        /// Type of Undo action - undo delete, undo killfs, undo delete, etc.
        /// </summary>
        public IxUndoActionType Action = IxUndoActionType.UndoUnknown;

        /// <summary>
        /// If true, this element will be selected after the Undo.  Sometimes in create new we should not select it.
        /// </summary>
        public bool Select = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="action">Undo action.</param>
        /// <param name="select">True if instrument node should be re-selected after Undo operation.</param>
        /// <param name="reboot">True if the add is actually part of a reboot.</param>
        /// <param name="element">Instrument node.</param>
        public IxUndoPayload(IxUndoActionType action, bool select, bool reboot, IocElement element)
        {
            // The only constructor sets every field, so the default values declared for Action and
            // Select are always replaced by the arguments.
            Action = action;
            Element = element;
            Select = select;
            Reboot = reboot;
        }
    }
}
