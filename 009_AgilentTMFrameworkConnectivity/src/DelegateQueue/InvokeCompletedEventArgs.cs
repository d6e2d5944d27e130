namespace Agilent.TMFramework.Connectivity.DelegateQueue
{
    using System;
    using System.Windows.Forms;

    #region Event argument classes

    /// <summary>
    /// Defines the class that contains arguments provided by the completion of a method that should be
    /// invoked by the DelegateQueue class
    /// </summary>
    public class InvokeCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// These are set once in the constructor and never changed afterwards.
        /// </summary>
        private Delegate method;
        private object[] args;
        private object returnValue;
        private Exception error;

        /// <summary>
        /// This constructor is intended for use by the ProcessEvents method
        ///    end-users should not need to use it.
        /// </summary>
        public InvokeCompletedEventArgs(Delegate method, object[] args, object returnValue, Exception error)
        {
            this.method = method;
            this.args = args;
            this.returnValue = returnValue;
            this.error = error;
        }

        /// <summary>
        /// GetArgs() returns the argument list that was used to invoke
        ///    the method.
        /// </summary>
        public object[] GetArgs()
        {
            // Returns the stored array itself, so changes made by a caller affect what later
            // callers see.
            return this.args;
        }

        /// <summary>
        /// Method returns the delegate that was invoked
        /// </summary>
        public Delegate Method
        {
            get { return this.method; }
        }

        /// <summary>
        /// ReturnValue returns the return value of the method
        ///    that was invoked. If the method that was invoked
        ///    generated an error, its return type cannot be
        ///    determined and a TargetInvocationException is thrown.
        /// </summary>
        public object ReturnValue
        {
            get
            {
                // Reading the result of a failed call throws, with the original error as the inner
                // exception.
                if (this.Error != null)
                    throw new System.Reflection.TargetInvocationException(this.Error);

                return this.returnValue;
            }
        }

        /// <summary>
        /// Error returns an exception object produced by the
        ///    method that was invoked. If the method that was
        ///    invoked completed without error, Error is null.
        /// </summary>
        public Exception Error
        {
            get { return this.error; }
        }
    }
    #endregion
}
