using System;
using System.Text;



namespace Agilent.TMFramework.Connectivity.IoConfiguration
{
    ///<summary>Class with methods that are compatible with the methods in either the NI or AG VISA 
    ///visa32.dll file, and compatible with the type of host computer (32 or 64bit).</summary>
    public sealed class Visa : VisaBase
    {
        // Constructor
        // ===============
        ///<summary>
        /// Class constructor. 
        /// </summary>
        public Visa() : base() { }


        // 'Resource Manager Access Functions' 
        // ===================================
        ///<summary>
        /// Opens a session to the resource manager.
        /// </summary>
        /// <param name="sesn">Stores the unique logical identifier to the VISA library.</param>
        public static int viOpenDefaultRM(out int sesn)
        {
            // Every wrapper in this class checks Is64bit on each call and forwards the same
            // arguments to the matching native import. A new wrapper needs both branches so it
            // works in 32-bit and 64-bit host processes.
            if (Is64bit) return Visa64.viOpenDefaultRM(out sesn);
            else return Visa32.viOpenDefaultRM(out sesn);
        }

        ///<summary>
        /// Returns a session to the Default Resource Manager resource.
        /// </summary>
        /// <param name="sesn">Stores the unique logical identifier to the VISA library.</param>
        public static int viGetDefaultRM(out int sesn)
        {
            // The session returned here is an int in both branches. Callers store it the same way
            // whichever native library was used.
            if (Is64bit) return Visa64.viGetDefaultRM(out sesn);
            else return Visa32.viGetDefaultRM(out sesn);
        }


        // 'Resource Template Operations' 
        // ==============================
        ///<summary>
        /// Queries a VISA system to locate the resources associated with a specified interface.
        /// </summary>
        /// <param name="sesn">Unique logical identifier to the Default Resource Manager.</param>
        /// <param name="expr">[Input] Regular expression used to match against resource addresses.</param>
        /// <param name="vi">[Output] Unique logical identifier to the instrument access handle.</param>
        /// <param name="retCount">[Output] numbers of matches.</param>
        /// <param name="desc">[Output] string used to identify the resource address found.</param> 
        public static int viFindRsrc(int sesn, string expr, out int vi, out int retCount, StringBuilder desc)
        {
            // The native side writes the first match into desc. The StringBuilder must already
            // have enough Capacity for a resource string, because its capacity is the buffer size
            // passed to native code.
            if (Is64bit) return Visa64.viFindRsrc(sesn, expr, out vi, out retCount, desc);
            else return Visa32.viFindRsrc(sesn, expr, out vi, out retCount, desc);
        }

        ///<summary>
        /// Queries a VISA system to locate the next resource associated with a specified interface.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle returned from 
        /// viFindRsrc.</param>
        /// <param name="desc">[Output] string used to identify the resource address found.</param> 
        public static int viFindNext(int vi, StringBuilder desc)
        {
            // vi here is the find-list handle from viFindRsrc, not an instrument session. Each
            // call overwrites desc, so copy the text before the next call. The list is released
            // with viClose.
            if (Is64bit) return Visa64.viFindNext(vi, desc);
            else return Visa32.viFindNext(vi, desc);
        }

        ///<summary>
        /// Parses a resource string to get the interface type of the specified resource.
        /// </summary>
        /// <param name="sesn">Unique logical identifier to the resource manager.</param>
        /// <param name="desc">[Input] Unique symbolic name of a resource.</param>
        /// <param name="intfType">[Output] The interface type of the vendor.</param>       
        /// <param name="intfNum">[Output] Board number of the interface specified.</param>
        public static int viParseRsrc(int sesn, string desc, ref short intfType, ref short intfNum)
        {
            // intfType and intfNum are passed by ref, so the caller must initialise them before
            // the call.
            if (Is64bit) return Visa64.viParseRsrc(sesn, desc, ref intfType, ref intfNum);
            else return Visa32.viParseRsrc(sesn, desc, ref intfType, ref intfNum);
        }

        ///<summary>
        /// Parses a resource string to get extended interface information, which includes 
        /// interface type of the specified resource; board number, class, and expanded 
        /// unaliased name of the resource; and an alias if one exists.
        /// </summary>
        /// <param name="sesn">Unique logical identifier to the Default Resource Manager.</param>
        /// <param name="desc">[Input] Unique symbolic name of a resource.</param>
        /// <param name="intfType">[Output] The interface type of the vendor library.</param>
        /// <param name="intfNum">[Output] Board number of the interface specified.</param>
        /// <param name="rsrcClass">[Output] Specifies the resource class (for example, "INSTR").</param>
        /// <param name="expandedUnaliasedName">[Output] Expanded version of the unaliased syntax.</param>
        /// <param name="aliasIfExists">[Output] If the device has an alias, this parameter will return that 
        /// alias. If no alias exists, an empty string is returned.</param>
        public static int viParseRsrcEx(int sesn, string desc, ref short intfType, ref short intfNum,
            StringBuilder rsrcClass, StringBuilder expandedUnaliasedName, StringBuilder aliasIfExists)
        {
            // All three StringBuilders are filled by native code and need enough Capacity set
            // beforehand. An alias that does not exist comes back as an empty string.
            if (Is64bit) return Visa64.viParseRsrcEx(sesn, desc, ref intfType, ref intfNum, rsrcClass,
                expandedUnaliasedName, aliasIfExists);
            else return Visa32.viParseRsrcEx(sesn, desc, ref intfType, ref intfNum, rsrcClass,
                expandedUnaliasedName, aliasIfExists);
        }


        // 'Resource Manager Operations' 
        // ============================= 
        ///<summary>
        /// Opens a session to the specified device.
        /// </summary>
        /// <param name="sesn">Unique logical identifier to the Default Resource Manager.</param>
        /// <param name="viDesc">[Input] Unique symbolic name of a resource.</param>
        /// <param name="mode">[Input] Specifies the lock state.</param>
        /// <param name="timeout">[Input] Lock timeout (in milliseconds) of the requested resource.</param>
        /// <param name="vi">[Output] Unique logical identifier to the instrument access handle.</param> 
        /// <returns>viSuccess</returns>
        public static int viOpen(int sesn, string viDesc, int mode, int timeout, out int vi)
        {
            // vi is meaningful only when the returned status is not negative. A session opened
            // here is released with viClose.
            if (Is64bit) return Visa64.viOpen(sesn, viDesc, mode, timeout, out vi); 
            else return Visa32.viOpen(sesn, viDesc, mode, timeout, out vi); 
        }

        ///<summary>
        /// Closes the specified session, event, or find list for the resource manager
        /// or the instrument handle.
        /// </summary>
        /// <param name="Vi">[Input] Unique logical identifier to the instrument access handle.</param>
        public static int viClose(int vi)
        {
            // The same call closes sessions, find lists and event contexts. Each handle should be
            // closed once.
            if (Is64bit) return Visa64.viClose(vi); 
            else return Visa32.viClose(vi); 
        }


        // 'Global Attributes'
        // ===================
        ///<summary>
        /// Retrieves the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="attrName">[Input] Attribute for which the state value is being retrieved.</param>
        /// <param name="attrValue">[Output] State of the specified attribute.</param>
        /// <returns>viSuccess</returns>
        public static int viGetAttribute(int vi, int attrName, out byte attrValue)
        {
            // The attribute is read into a value of the overload's type, so the C# type chosen
            // must match the width of that attribute.
            if (Is64bit) return Visa64.viGetAttribute(vi, attrName, out attrValue);
            else return Visa32.viGetAttribute(vi, attrName, out attrValue);
        }

        ///<summary>
        /// Retrieves the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="attrName">[Input] Attribute for which the state value is being retrieved.</param>
        /// <param name="attrValue">[Output] State of the specified attribute.</param>
        /// <returns>viSuccess</returns>
        public static int viGetAttribute(int vi, int attrName, out short attrValue)
        {
            if (Is64bit) return Visa64.viGetAttribute(vi, attrName, out attrValue);
            else return Visa32.viGetAttribute(vi, attrName, out attrValue);
        }

        ///<summary>
        /// Retrieves the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="attrName">[Input] Attribute for which the state value is being retrieved.</param>
        /// <param name="attrValue">[Output] State of the specified attribute.</param>
        /// <returns>viSuccess</returns>
        public static int viGetAttribute(int vi, int attrName, out int attrValue)
        {
            if (Is64bit) return Visa64.viGetAttribute(vi, attrName, out attrValue); 
            else return Visa32.viGetAttribute(vi, attrName, out attrValue); 
        }

        ///<summary>
        /// Retrieves the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="attrName">[Input] Attribute for which the state value is being retrieved.</param>
        /// <param name="attrValue">[Output] State of the specified attribute.</param>
        /// <returns>viSuccess</returns>
        public static int viGetAttribute(int vi, int attrName, StringBuilder attrValue)
        {
            // The attribute text is written into attrValue, which needs enough Capacity set before
            // the call.
            if (Is64bit) return Visa64.viGetAttribute(vi, attrName, attrValue); 
            else return Visa32.viGetAttribute(vi, attrName, attrValue); 
        }

        ///<summary>
        /// Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="attrName">[Input] Attribute for which the state value is being set.</param>
        /// <param name="attrValue">[Input] State of the specified attribute.</param>
        /// <returns>viSuccess</returns>
        public static int viSetAttribute(int vi, int attrName, byte attrValue)
        {
            // The overload is picked by the C# type of attrValue. Passing a literal such as 5
            // picks the int overload.
            if (Is64bit) return Visa64.viSetAttribute(vi, attrName, attrValue); 
            else return Visa32.viSetAttribute(vi, attrName, attrValue); 
        }

        ///<summary>
        /// Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="attrName">[Input] Attribute for which the state value is being set.</param>
        /// <param name="attrValue">[Input] State of the specified attribute.</param>
        /// <returns>viSuccess</returns>
        public static int viSetAttribute(int vi, int attrName, short attrValue)
        {
            if (Is64bit) return Visa64.viSetAttribute(vi, attrName, attrValue); 
            else return Visa32.viSetAttribute(vi, attrName, attrValue); 
        }

        ///<summary>
        /// Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="attrName">[Input] Attribute for which the state value is being set.</param>
        /// <param name="attrValue">[Input] State of the specified attribute.</param>
        /// <returns>viSuccess</returns>
        public static int viSetAttribute(int vi, int attrName, int attrValue)
        {
            if (Is64bit) return Visa64.viSetAttribute(vi, attrName, attrValue); 
            else return Visa32.viSetAttribute(vi, attrName, attrValue); 
        }


        // 'Interface Specific Attributes'
        // ================================
        ///<summary>
        /// Given a status code, this operation returns an ASCII string that describes
        /// the status code. 
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="status">[Input] Status code to get the description of.</param>
        /// <param name="desc">[Output] Description of the status code.</param>
        /// <returns>viSuccess</returns>
        public static int viStatusDesc(int vi, int status, StringBuilder desc)
        {
            // desc receives the text for the status code and needs its Capacity set in advance.
            if (Is64bit) return Visa64.viStatusDesc(vi, status, desc); 
            else return Visa32.viStatusDesc(vi, status, desc); 
        }


        // 'Handling Interrupts'
        // =====================
        ///<summary>
        /// Requests a VISA session to terminate normal execution of an asynchronous job.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="degree">[Input] Reserved for future use. The default used is 0.</param>
        /// <param name="jobId">[Input] Job ID of an asynchronous read or write operation.</param>
        public static int viTerminate(int vi, short degree, int jobId)
        {
            // jobId comes from one of the Async calls on the same session.
            if (Is64bit) return Visa64.viTerminate(vi, degree, jobId);
            else return Visa32.viTerminate(vi, degree, jobId); 
        }


        // 'Locking'
        // =========
        ///<summary>
        /// Establishes access mode to the specified resource.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="lockType">[Input] Specifies the type of lock to be set.</param> 
        /// <param name="timeout">[Input] Specifies the absolut time period (in milliseconds) that this operation waits for unlocking.</param> 
        /// <param name="requestedKey">Access key used to unlock resources.</param>
        /// <param name="accessKey">[Output] The generated unique access key.</param>
        public static int viLock(int vi, int lockType, int timeout, string requestedKey, StringBuilder accessKey)
        {
            // accessKey is written by native code and needs its Capacity reserved. requestedKey
            // may be null for an exclusive lock.
            if (Is64bit) return Visa64.viLock(vi, lockType, timeout, requestedKey, accessKey);
            else return Visa32.viLock(vi, lockType, timeout, requestedKey, accessKey);
        }

        ///<summary>
        /// Relinquishes a lock on the specified resource.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        public static int viUnlock(int vi)
        {
            if (Is64bit) return Visa64.viUnlock(vi); 
            else return Visa32.viUnlock(vi); 
        }


        // 'Interrupt Allocation'
        // ======================
        ///<summary>
        /// Enables the handling of specified events for handlers and event queuing.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>  
        /// <param name="eventType">[Input] Logical event identifier.</param> 
        /// <param name="mechanism">[Input] Specifies event handling mechanisms to be enabled.</param> 
        /// <param name="context">[Input] Reserved for future use.</param>
        public static int viEnableEvent(int vi, int eventType, short mechanism, int context)
        {
            // Events enabled here stay enabled until viDisableEvent or viClose.
            if (Is64bit) return Visa64.viEnableEvent(vi, eventType, mechanism, context); 
            else return Visa32.viEnableEvent(vi, eventType, mechanism, context); 
        }

        ///<summary>
        /// Disables the notification for the specified event(s) via the specified mechanism(s).
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="eventType">[Input] Logical event identifier.</param>
        /// <param name="mechanism">[Input] Specifies event handling mechanisms to be disabled.</param>
        public static int viDisableEvent(int vi, int eventType, short mechanism)
        {
            if (Is64bit) return Visa64.viDisableEvent(vi, eventType, mechanism); 
            else return Visa32.viDisableEvent(vi, eventType, mechanism); 
        }


        // 'Event Service Operations'
        // ==========================
        ///<summary>
        /// Discards event occurrences for specified event types and mechanisms in a session.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="eventType">[Input] Logical event identifier.</param> 
        /// <param name="mechanism">[Input] Specifies event handling mechanisms for which 
        /// the events are to be discarded.</param>
        public static int viDiscardEvents(int vi, int eventType, short mechanism)
        {
            if (Is64bit) return Visa64.viDiscardEvents(vi, eventType, mechanism); 
            else return Visa32.viDiscardEvents(vi, eventType, mechanism); 
        }

        ///<summary>
        /// Waits for an occurrence of a specified event for a given session.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="inEventType">[Input] Logical identifier of the event type(s) to wait for.</param>
        /// <param name="timeout">[Input] Absolute time period (in milliseconds) that the resource waits for an 
        /// event to occur before returning an error.</param>
        /// <param name="outEventType">[Output] Logical identifier of the occurred event.</param>
        /// <param name="outEventContext">[Output] A handle specifying the unique occurrence of an event.</param>
        public static int viWaitOnEvent(int vi, int inEventType, int timeout,
            ref int outEventType, ref int outEventContext)
        {
            // Both ref values must be initialised by the caller. On a timeout they may not hold a
            // valid event.
            if (Is64bit) return Visa64.viWaitOnEvent(vi, inEventType, timeout,
                ref outEventType, ref outEventContext);
            else return Visa32.viWaitOnEvent(vi, inEventType, timeout,
                ref outEventType, ref outEventContext);
        }

        ///<summary>
        /// Specifies the handler for an event.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="eventType">[Input] Logical event identifier.</param> 
        /// <param name="handler">[Input] Interpreted as a viEventHandler type 
        /// defined in visatype.cs.</param> 
        /// <param name="userHandle">[Input] Value specified by an application that can be 
        /// used for identifying handlers uniquely.</param>
        public static int viInstallHandler(int vi, int eventType, 
            viEventHandler handler, int UserHandle)
        {
            // Native code keeps a pointer to handler. The caller must hold a reference to the same
            // delegate instance until viUninstallHandler, or the garbage collector may free it
            // while callbacks can still arrive.
            if (Is64bit) return Visa64.viInstallHandler(vi, eventType, handler, UserHandle); 
            else return Visa32.viInstallHandler(vi, eventType, handler, UserHandle); 
        }

        ///<summary>
        /// Uninstalls handlers
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="eventType">[Input] Logical event identifier.</param> 
        /// <param name="handler">[Input] Interpreted as a viEventHandler type 
        /// defined in visatype.cs.</param> 
        /// <param name="userHandle">[Input] Value specified by an application that can be used 
        /// for identifying handlers uniquely for an event type.</param>
        public static int viUninstallHandler(int vi, int eventType, 
            viEventHandler handler, int userHandle)
        {
            // Pass the same delegate instance and userHandle that were given to viInstallHandler.
            if (Is64bit) return Visa64.viUninstallHandler(vi, eventType, handler, userHandle); 
            else return Visa32.viUninstallHandler(vi, eventType, handler, userHandle); 
        }


        // 'Basic I/O Operations'
        // ======================
        ///<summary>
        /// Synchronously transfers data. The data that is read is stored in the byte() buffer 
        /// specified by the programmer.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="buffer">[Input/Output] Buffer for data to be written to as well as read from.</param>
        /// <param name="count">[Input] Number of bytes to be read.</param> 
        /// <param name="retCount">[Output] Number of bytes actually transferred.</param>
        public static int viRead(int vi, byte[] buffer, int count, out int retCount)
        {
            // Native code sees only the array pointer and count. The caller must keep count no
            // larger than buffer.Length.
            if (Is64bit) return Visa64.viRead(vi, buffer, count, out retCount); 
            else return Visa32.viRead(vi, buffer, count, out retCount); 
        }

        ///<summary>
        /// Synchronously transfers data. The data that is read is stored in the string 
        /// variable specified by the programmer.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="asciiResults">[Output] The ASCII results of the read.</param>
        /// <param name="maxCount">[Input] The maximum amount of characters to read.</param>
        public static int viRead(int vi, out string asciiResults, int maxCount)
        {
            // The out parameter is set up front so the caller gets an empty string, not a partial
            // read, whenever the status is negative.
            asciiResults = string.Empty;
            // This value is overwritten by the byte[] overload; it is set only because C# requires
            // a definite assignment before use.
            int count = 0;
            // The buffer is exactly maxCount bytes, so at most maxCount characters can come back.
            // A negative maxCount throws OverflowException here, before any native call. Zero
            // gives an empty array and an empty result.
            byte[] results = new byte[maxCount];
            // This goes through the byte[] overload, so the 32/64-bit choice is made there and not
            // repeated here.
            int retval = viRead(vi, results, maxCount, out count);
            // Negative VISA status codes are errors. Zero and positive codes are success or
            // completion warnings, so text is decoded in both of those cases.
            if (retval >= 0)
            {
                // ASCII decoding turns every byte above 0x7F into '?'. Binary or
                // extended-character replies are therefore not preserved; use the byte[] overload
                // for those.
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                // Only the first count bytes are decoded. For example, with maxCount 256 and count
                // 5, the remaining 251 zero bytes are ignored.
                asciiResults = asciiEncoding.GetString(results, 0, count);
            }
            // The native status is passed back unchanged, so callers still see warning codes that
            // are not errors.
            return retval;
        }

        ///<summary>
        /// Asynchronously reads data from a device or interface.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="buffer">[Input/Output] Buffer for data to be written to as well as read from.</param>
        /// <param name="count">[Input] Number of bytes to be read.</param>
        /// <param name="jobId">[Output] Job ID of the asynchronous Read operation.</param>
        /// <returns>viSuccess</returns>
        public static int viReadAsync(int vi, byte[] buffer, int count, out int jobId)
        {
            // The transfer completes after this call returns. The caller must keep the buffer
            // referenced until the job completes or is terminated with viTerminate.
            if (Is64bit) return Visa64.viReadAsync(vi, buffer, count, out jobId); 
            else return Visa32.viReadAsync(vi, buffer, count, out jobId); 
        }

        ///<summary>
        /// Reads data from device or interface through the use of the formatted I/O 
        /// read buffer and writes the data to a file.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="filename">[Input] Name of file to which data is to be written.</param> 
        /// <param name="count">[Input]  Number of bytes to be read.</param> 
        /// <param name="retCount">[Output] Number of bytes actually transferred.</param>
        /// <returns>viSuccess</returns>
        public static int viReadToFile(int vi, string filename, int count, ref int retCount)
        {
            // retCount is passed by ref and must be initialised before the call.
            if (Is64bit) return Visa64.viReadToFile(vi, filename, count, ref retCount); 
            else return Visa32.viReadToFile(vi, filename, count, ref retCount); 
        }

        ///<summary>
        /// Synchronously transfers data. 
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>  
        /// <param name="buffer">[Input] Buffer for data to be written to as well as read from.</param> 
        /// <param name="count">[Input] Number of bytes to be read.</param> 
        /// <param name="retCount">[Output] Number of bytes actually transferred.</param>
        /// <returns>viSuccess</returns>
        public static int viWrite(int vi, byte[] buffer, int count, out int retCount)
        {
            // count should not exceed buffer.Length, because native code reads count bytes from
            // the array.
            if (Is64bit) return Visa64.viWrite(vi, buffer, count, out retCount);
            else return Visa32.viWrite(vi, buffer, count, out retCount); 
        }

        ///<summary>
        /// Asynchronously transfers data.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="buffer">[Input] Buffer for data to be written to as well as read from.</param>
        /// <param name="count">[Input] Number of bytes to be read.</param> 
        /// <param name="jobId">[Output] Job ID of the asynchronous Write operation.</param>
        /// <returns>viSuccess</returns>
        public static int viWriteAsync(int vi, byte[] buffer, int count, out int jobId)
        {
            // As with viReadAsync, the buffer must stay referenced until the job finishes.
            if (Is64bit) return Visa64.viWriteAsync(vi, buffer, count, out jobId);
            else return Visa32.viWriteAsync(vi, buffer, count, out jobId); 
        }

        ///<summary>
        /// Reads data from device or interface through the use of the formatted I/O write 
        /// buffer and writes the data to a file.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="filename">[Input] Name of file to which data is to be read and written.</param>
        /// <param name="count">Number of bytes to be read from the file.</param>
        /// <param name="retCount">[Output] Number of bytes actually transferred.</param>
        /// <returns>viSuccess</returns>
        public static int viWriteFromFile(int vi, string filename, int count, ref int retCount)
        {
            if (Is64bit) return Visa64.viWriteFromFile(vi, filename, count, ref retCount); 
            else return Visa32.viWriteFromFile(vi, filename, count, ref retCount); 
        }


        // 'Low-Level Communication Operations'
        // ====================================
        ///<summary>
        /// Asserts software or hardware trigger. viAssertTrigger and viAssertIntrSignal 
        /// serve different purposes. viAssertTrigger should be used only when asserting a 
        /// software or hardware trigger.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="protocol">[Input] Trigger protocol to use for an asserted trigger.</param>
        /// <returns>viSuccess</returns>
        public static int viAssertTrigger(int vi, short protocol)
        {
            if (Is64bit) return Visa64.viAssertTrigger(vi, protocol); 
            else return Visa32.viAssertTrigger(vi, protocol); 
        }

        ///<summary>
        /// Reads a status byte of the service request.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="status">[Output] Service request status byte.</param>
        /// <returns>viSuccess</returns>
        public static int viReadSTB(int vi, ref short status)
        {
            // status is by ref; the returned status byte fits in the low 8 bits.
            if (Is64bit) return Visa64.viReadSTB(vi, ref status);
            else return Visa32.viReadSTB(vi, ref status); 
        }

        ///<summary>
        /// Sends a device clear command to the specified session.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        public static int viClear(int vi)
        {
            if (Is64bit) return Visa64.viClear(vi);
            else return Visa32.viClear(vi); 
        }

        ///<summary>
        /// Sets the size for the formatted I/O and or serial buffers.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="mask">[Input] The type of buffer.</param>
        /// <param name="bufSize">[Input] The size to be set for the specified buffer.</param>
        public static int viSetBuf(int vi, short mask, int bufSize)
        {
            if (Is64bit) return Visa64.viSetBuf(vi, mask, bufSize);
            else return Visa32.viSetBuf(vi, mask, bufSize); 
        }

        ///<summary>
        /// Manually flushes the specified buffers associated with the formatted I/O 
        /// and serial operations.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="mask">[Input] The type of buffer.</param>
        public static int viFlush(int vi, short mask)
        {
            if (Is64bit) return Visa64.viFlush(vi, mask); 
            else return Visa32.viFlush(vi, mask); 
        }

        ///<summary>
        /// Writes data from a byte() buffer to the local formatted I/O write buffer.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="count">[Input] Number of bytes to be written.</param>
        /// <param name="retCount">[Output] Number of bytes actually transferred.</param>
        public static int viBufWrite(int vi, byte[] buffer, int count, out int retCount)
        {
            // The data goes to the formatted I/O write buffer, not straight to the device, until
            // that buffer is flushed.
            if (Is64bit) return Visa64.viBufWrite(vi, buffer, count, out retCount);
            else return Visa32.viBufWrite(vi, buffer, count, out retCount); 
        }

        ///<summary>
        /// Reads data synchronously through the formatted I/O read buffer.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param> 
        /// <param name="buffer">[Input/Output] Buffer to which the read bytes will be written. 
        /// Any read operations by the user will be done using this buffer.</param>
        /// <param name="count">[Input] Number of bytes to be transferred.</param>
        /// <param name="retCount">[Output] Number of bytes transferred.</param>
        public static int viBufRead(int vi, byte[] buffer, int count, out int retCount)
        {
            // count must not exceed buffer.Length.
            if (Is64bit) return Visa64.viBufRead(vi, buffer, count, out retCount); 
            else return Visa32.viBufRead(vi, buffer, count, out retCount); 
        }


        // 'Formatted I/O Read and Write Services'
        // =======================================
        //  VISA version of PRINTF:
        // ========================= 
        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        public static int viPrintf(int vi, string writeFmt)
        {
            // writeFmt is interpreted as a format string, so a literal percent sign has to be
            // doubled.
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt);
            else return Visa32.viPrintf(vi, writeFmt);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, int[] arr)
        {
            // The array overloads pass the array as a single format argument. The C# element type
            // picks the overload and must agree with the conversion in writeFmt.
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, short[] arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, float[] arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, double[] arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, byte[] arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, string arr)
        {
            // The string goes in as one argument for the format. writeFmt still needs a matching
            // conversion for it.
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, int arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, short arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, float arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, double arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and sends argument to a device.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viPrintf(int vi, string writeFmt, byte arr)
        {
            if (Is64bit) return Visa64.viPrintf(vi, writeFmt, arr);
            else return Visa32.viPrintf(vi, writeFmt, arr);
        }

        //  VISA version of SPRINTF:
        //  ========================
        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt)
        {
            // buffer receives the formatted text and needs its Capacity reserved beforehand.
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt);
            else return Visa32.viSPrintf(vi, buffer, writeFmt);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, int[] arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, short[] arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, float[] arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, double[] arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, byte[] arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, string arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, int arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, short arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, float arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, double arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        ///<summary>
        /// Converts, formats, and buffers sends argument to a string.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The byte() buffer that is to be written.</param>
        /// <param name="writeFmt">[Input] Formatting string.</param> 
        /// <param name="arr">[Input] Format Argument.</param>
        public static int viSPrintf(int vi, StringBuilder buffer, string writeFmt, byte arr)
        {
            if (Is64bit) return Visa64.viSPrintf(vi, buffer, writeFmt, arr);
            else return Visa32.viSPrintf(vi, buffer, writeFmt, arr);
        }

        //  VISA version of SCANF:
        //  ======================
        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        public static int viScanf(int vi, string readFmt)
        {
            // With no target argument, the format can only consume or match input.
            if (Is64bit) return Visa64.viScanf(vi, readFmt);
            else return Visa32.viScanf(vi, readFmt);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, int[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, arr);
            else return Visa32.viScanf(vi, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, short[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, arr);
            else return Visa32.viScanf(vi, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, float[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, arr);
            else return Visa32.viScanf(vi, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, double[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, arr);
            else return Visa32.viScanf(vi, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, byte[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, arr);
            else return Visa32.viScanf(vi, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of arr[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, ref int count, int[] arr)
        {
            // count is by ref. On input it gives the room in arr; native code may change it to
            // report how many items were stored.
            if (Is64bit) return Visa64.viScanf(vi, readFmt, ref count, arr);
            else return Visa32.viScanf(vi, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of arr[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, ref int count, short[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, ref count, arr);
            else return Visa32.viScanf(vi, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of arr[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, ref int count, float[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, ref count, arr);
            else return Visa32.viScanf(vi, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of arr[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, ref int count, double[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, ref count, arr);
            else return Visa32.viScanf(vi, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of arr[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, ref int count, byte[] arr)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, ref count, arr);
            else return Visa32.viScanf(vi, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, StringBuilder arg)
        {
            // arg must have Capacity for the scanned text.
            if (Is64bit) return Visa64.viScanf(vi, readFmt, arg); 
            else return Visa32.viScanf(vi, readFmt, arg); 
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="stringSize">[Input] The amount of memory allocated.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, ref int stringSize, StringBuilder arg)
        {
            // stringSize is by ref, giving the room available in arg on input.
            if (Is64bit) return Visa64.viScanf(vi, readFmt, ref stringSize, arg); 
            else return Visa32.viScanf(vi, readFmt, ref stringSize, arg); 
        }
        
        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, out int arg)
        {
            // The out type must match the conversion in readFmt, or the value is misread.
            if (Is64bit) return Visa64.viScanf(vi, readFmt, out arg);
            else return Visa32.viScanf(vi, readFmt, out arg);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, out short arg)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, out arg); 
            else return Visa32.viScanf(vi, readFmt, out arg); 
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, out float arg)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, out arg);
            else return Visa32.viScanf(vi, readFmt, out arg);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, out double arg)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, out arg);
            else return Visa32.viScanf(vi, readFmt, out arg);
        }

        ///<summary>
        /// Scans, formats, and copies the data into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viScanf(int vi, string readFmt, out byte arg)
        {
            if (Is64bit) return Visa64.viScanf(vi, readFmt, out arg); 
            else return Visa32.viScanf(vi, readFmt, out arg); 
        }


        //  VISA version of SSCANF:
        //  =======================
        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        public static int viSScanf(int vi, string buffer, string readFmt)
        {
            // buffer is scanned in place of data read from the device.
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt);
            else return Visa32.viSScanf(vi, buffer, readFmt);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, int[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, short[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, float[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, double[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, byte[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of buf[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, ref int count, int[] arr)
        {
            // count is by ref, like in the viScanf array overloads.
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, ref count, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of buf[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, ref int count, short[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, ref count, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of buf[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, ref int count, float[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, ref count, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of buf[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, ref int count, double[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, ref count, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="count">[Input] The size of buf[].</param>
        /// <param name="arr">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, ref int count, byte[] arr)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, ref count, arr);
            else return Visa32.viSScanf(vi, buffer, readFmt, ref count, arr);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, StringBuilder arg)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, arg); 
            else return Visa32.viSScanf(vi, buffer, readFmt, arg); 
        }
        
        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is string datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="stringSize">[Input] The amount of memory allocated.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, ref int stringSize, StringBuilder arg)
        {
            // stringSize is by ref and gives the room in arg.
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, ref stringSize, arg);
            else return Visa32.viSScanf(vi, buffer, readFmt, ref stringSize, arg);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is int datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, out int arg)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, out arg); 
            else return Visa32.viSScanf(vi, buffer, readFmt, out arg);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is short datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, out short arg)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, out arg); 
            else return Visa32.viSScanf(vi, buffer, readFmt, out arg); 
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is float datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, out float arg)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, out arg);
            else return Visa32.viSScanf(vi, buffer, readFmt, out arg);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is double datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, out double arg)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, out arg);
            else return Visa32.viSScanf(vi, buffer, readFmt, out arg);
        }

        ///<summary>
        /// Scans, formats, and copies the data from a buffer into the variables passed.
        /// Can only be used with visa library that defines VI_SYNCHRONOUS.
        /// Overloaded:
        /// argument(s) is byte datatype.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the instrument access handle.</param>
        /// <param name="buffer">[Input] The string to scan from.</param>
        /// <param name="readFmt">[Input] Format string controlling the copying of data.</param>
        /// <param name="arg">[Output] The data that needs to be copied as per the fmt string.</param>
        public static int viSScanf(int vi, string buffer, string readFmt, out byte arg)
        {
            if (Is64bit) return Visa64.viSScanf(vi, buffer, readFmt, out arg);
            else return Visa32.viSScanf(vi, buffer, readFmt, out arg);
        }


        // 'Memory Access Operations'
        // ==========================
        ///<summary>
        /// Reads in an 8-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be peeked from.</param>
        /// <param name="val8">[Output] The value that was read from the device.</param>
        public static int viIn8(int vi, short accSpace, int offset, out byte val8)
        {
            // offset is 32-bit here. The Ex overloads take a long offset for address spaces beyond
            // that range.
            if (Is64bit) return Visa64.viIn8(vi, accSpace, offset, out val8);
            else return Visa32.viIn8(vi, accSpace, offset, out val8); 
        }

        ///<summary>
        /// Writes in an 8-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be peeked from.</param>
        /// <param name="val8">[Input] The value to write to the bus.</param>
        public static int viOut8(int vi, short accSpace, int offset, byte val8)
        {
            if (Is64bit) return Visa64.viOut8(vi, accSpace, offset, val8);
            else return Visa32.viOut8(vi, accSpace, offset, val8); 
        }

        ///<summary>
        /// Reads in a 16-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val16">[Output] The value that was read from the device.</param>
        public static int viIn16(int vi, short accSpace, int offset, out short val16)
        {
            if (Is64bit) return Visa64.viIn16(vi, accSpace, offset, out val16);
            else return Visa32.viIn16(vi, accSpace, offset, out val16); 
        }

        ///<summary>
        /// Writes a 16-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be written to.</param>
        /// <param name="val16">[Input] The value to write to the bus.</param>
        public static int viOut16(int vi, short accSpace, int offset, short val16)
        {
            if (Is64bit) return Visa64.viOut16(vi, accSpace, offset, val16);
            else return Visa32.viOut16(vi, accSpace, offset, val16); 
        }

        ///<summary>
        /// Reads in a 32-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val32">[Output] The value that was read from the device.</param>
        public static int viIn32(int vi, short accSpace, int offset, out int val32)
        {
            if (Is64bit) return Visa64.viIn32(vi, accSpace, offset, out val32);
            else return Visa32.viIn32(vi, accSpace, offset, out val32); 
        }

        ///<summary>
        /// Writes a 32-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be written to.</param>
        /// <param name="val32">[Input] The value to write to the bus.</param>
        public static int viOut32(int vi, short accSpace, int offset, int val32)
        {
            if (Is64bit) return Visa64.viOut32(vi, accSpace, offset, val32);
            else return Visa32.viOut32(vi, accSpace, offset, val32); 
        }

        ///<summary>
        /// Moves a block of data from the specified address space and offset to local memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be written to.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf8">[Input/Output] The array of data to be written or where the data 
        /// will be placed.</param>
        public static int viMoveIn8(int vi, short accSpace, int offset, int length, byte[] buf8)
        {
            // length counts elements, not bytes, and must fit in buf8.
            if (Is64bit) return Visa64.viMoveIn8(vi, accSpace, offset, length, buf8);
            else return Visa32.viMoveIn8(vi, accSpace, offset, length, buf8); 
        }

        ///<summary>
        /// Moves a block of data from local memory to the specified address space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be written to.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf8">[Input/Output] The array of data to be written or where the data 
        /// will be placed.</param>
        public static int viMoveOut8(int vi, short accSpace, int offset, int length, byte[] buf8)
        {
            if (Is64bit) return Visa64.viMoveOut8(vi, accSpace, offset, length, buf8);
            else return Visa32.viMoveOut8(vi, accSpace, offset, length, buf8); 
        }

        ///<summary>
        /// Moves a block of data from the specified address space and offset to local memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or where the data 
        /// will be placed.</param>
        public static int viMoveIn16(int vi, short accSpace, int offset, int length, short[] buf16)
        {
            // length counts 16-bit elements. For example, 10 elements is 20 bytes on the bus.
            if (Is64bit) return Visa64.viMoveIn16(vi, accSpace, offset, length, buf16);
            else return Visa32.viMoveIn16(vi, accSpace, offset, length, buf16); 
        }
        
        ///<summary>
        /// Moves a block of data from local memory to the specified address space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be written to.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be written or where the data will be placed.</param>
        public static int viMoveOut16(int vi, short accSpace, int offset, int length, short[] buf16)
        {
            if (Is64bit) return Visa64.viMoveOut16(vi, accSpace, offset, length, buf16);
            else return Visa32.viMoveOut16(vi, accSpace, offset, length, buf16); 
        }

        ///<summary>
        /// Moves a block of data from the specified address space and offset to local memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf32">[Input/Output] The array of data to be read or where the data will be placed.</param>
        public static int viMoveIn32(int vi, short accSpace, int offset, int length, int[] buf32)
        {
            if (Is64bit) return Visa64.viMoveIn32(vi, accSpace, offset, length, buf32);
            else return Visa32.viMoveIn32(vi, accSpace, offset, length, buf32); 
        }

        ///<summary>
        /// Moves a block of data from local memory to the specified address space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be written to.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf32">[Input/Output] The array of data to be written or where the data 
        /// will be placed.</param>
        public static int viMoveOut32(int vi, short accSpace, int offset, int length, int[] buf32)
        {
            if (Is64bit) return Visa64.viMoveOut32(vi, accSpace, offset, length, buf32);
            else return Visa32.viMoveOut32(vi, accSpace, offset, length, buf32); 
        }

        ///<summary>
        /// Moves a block of data from the source to the destination as specified by the source 
        /// and destination
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="srcSpace">[Input] Specifies the source address space.</param>
        /// <param name="srcOffset">[Input] Offset (in bytes) of the source address to be read.</param>
        /// <param name="srcWidth">[Input] Specifies the data width of the source.</param>
        /// <param name="destSpace">[Input] Specifies the destination address space.</param>
        /// <param name="destOffset">[Input] Offset (in bytes) of the source address to be written.</param>
        /// <param name="destWidth">Specifies the data width of the destination.</param>
        /// <param name="srcLenghth">[Input] Number of sequential elements to move.</param>
        public static int viMove(int vi, short srcSpace, int srcOffset, short srcWidth,
            short destSpace, int destOffset, short destWidth, int srcLength)
        {
            // srcLength counts elements of srcWidth.
            if (Is64bit) return Visa64.viMove(vi, srcSpace, srcOffset, srcWidth,
                destSpace, destOffset, destWidth, srcLength);
            else return Visa32.viMove(vi, srcSpace, srcOffset, srcWidth,
                destSpace, destOffset, destWidth, srcLength);
        }

        ///<summary>
        /// Moves a block of data from the source to the destination as specified by the source 
        /// and destination in asynchronous mode.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="srcSpace">[Input] Specifies the source address space.</param>
        /// <param name="srcOffset">[Input] Offset (in bytes) of the source address to be read.</param>
        /// <param name="srcWidth">[Input] Specifies the data width of the source.</param>
        /// <param name="destSpace">[Input] Specifies the destination address space.</param>
        /// <param name="destOffset">[Input] Offset (in bytes) of the source address to be written.</param>
        /// <param name="destWidth">Specifies the data width of the destination.</param>
        /// <param name="srcLenghth">[Input] Number of sequential elements to move.</param>
        /// <param name="jobId">Job ID of asynchronous Move operation.</param>
        public static int viMoveAsync(int vi, short srcSpace, int srcOffset, short srcWidth,
            short destSpace, int destOffset, short destWidth, int srcLength, out int jobId)
        {
            // The job completes asynchronously; jobId can be passed to viTerminate.
            if (Is64bit) return Visa64.viMoveAsync(vi, srcSpace, srcOffset, srcWidth,
                destSpace, destOffset, destWidth, srcLength, out jobId);
            else return Visa32.viMoveAsync(vi, srcSpace, srcOffset, srcWidth,
                destSpace, destOffset, destWidth, srcLength, out jobId);
        }

        ///<summary>
        /// Maps the specified memory space into a process's virtual memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="mapSpace">[Input] Specifies the address space.</param>
        /// <param name="mapOffset">[Input] Offset (in bytes) of the memory to be mapped.</param>
        /// <param name="mapSize">[Input] Amount of memory to be mapped starting from the given offset.</param>
        /// <param name="accMode">[Input] operation specific.</param>
        /// <param name="suggested">[Input] If accMode is VI_USE_OPERS, suggested specifies the 
        /// suggested address to map with the given access operation.</param>
        /// <param name="address">[Output] Address in the process space where the memory was mapped.</param>
        public static int viMapAddress(int vi, short mapSpace, int mapOffset, int mapSize,
            short accMode, int suggested, out int address)
        {
           if (Is64bit) return Visa64.viMapAddress(vi, mapSpace, mapOffset, mapSize, accMode, suggested, out address);
           else return Visa32.viMapAddress(vi, mapSpace, mapOffset, mapSize, accMode, suggested, out address);
        }

        ///<summary>
        /// Unmaps memory space previously mapped by viMapAddress.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        public static int viUnmapAddress(int vi)
        { if (Is64bit) return Visa64.viUnmapAddress(vi); else return Visa32.viUnmapAddress(vi); }

        ///<summary>
        /// Reads one byte from an address previously mapped with viMapAddress.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="address">[Input] Source address to read the value.</param>
        /// <param name="val8">[Output] Data read from bus.</param>
        public static void viPeek8(int vi, int address, out byte val8)
        { if (Is64bit) Visa64.viPeek8(vi, address, out val8); else Visa32.viPeek8(vi, address, out val8); }

        ///<summary>
        /// Write one byte from an address previously mapped with viMapAddress.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="address">[Input] Source address to read the value.</param>
        /// <param name="val8">[Input] Data to write to bus.</param>
        public static void viPoke8(int vi, int address, byte val8)
        { if (Is64bit) Visa64.viPoke8(vi, address, val8); else Visa32.viPoke8(vi, address, val8); }

        ///<summary>
        /// Reads one 16-bit value from an address previously mapped with viMapAddress.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="address">[Input] Source address to read the value.</param>
        /// <param name="val16">[Output] Data read from bus.</param>
        public static void viPeek16(int vi, int address, out short val16)
        { if (Is64bit) Visa64.viPeek16(vi, address, out val16); else Visa32.viPeek16(vi, address, out val16); }
        
        ///<summary>
        /// Writes one 16-bit value from an address previously mapped with viMapAddress.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="address">[Input] Source address to read the value.</param>
        /// <param name="val16">[Input] Data to write to bus.</param>
        public static void viPoke16(int vi, int address, short val16)
        { if (Is64bit) Visa64.viPoke16(vi, address, val16); else Visa32.viPoke16(vi, address, val16); }

        ///<summary>
        /// Reads in a 32-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="address">[Input] Source address to read the value.</param>
        /// <param name="val32">[Output] Data read from bus.</param>
        public static void viPeek32(int vi, int address, out int val32)
        { if (Is64bit) Visa64.viPeek32(vi, address, out val32); else Visa32.viPeek32(vi, address, out val32); }

        ///<summary>
        /// Writes in a 32-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="address">[Input] Source address to read the value.</param>
        /// <param name="val32">[Input] Data to write to bus.</param>
        public static void viPoke32(int vi, int address, int val32)
        { if (Is64bit) Visa64.viPoke32(vi, address, val32); else Visa32.viPoke32(vi, address, val32); }

        ///<summary>
        /// Reads a 64-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val64">[Output] Data read from the bus.</param>
        public static int viIn64(int vi, short accSpace, int offset, out long val64)
        {
            // val64 receives the full 64 bits in both branches.
            if (Is64bit) return Visa64.viIn64(vi, accSpace, offset, out val64);
            else return Visa32.viIn64(vi, accSpace, offset, out val64); 
        }

        ///<summary>
        /// Writes a 64-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be written to.</param>
        /// <param name="val64">[Input] Data to write to the bus.</param>
        public static int viOut64(int vi, short accSpace, int offset, long val64)
        {
            if (Is64bit) return Visa64.viOut64(vi, accSpace, offset, val64);
            else return Visa32.viOut64(vi, accSpace, offset, val64);
        }

        ///<summary>
        /// Reads in an 8-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val8">[Output] The value that was read.</param>
        public static int viIn8Ex(int vi, short accSpace, long offset, out byte val8)
        {
            // The Ex variants differ from the plain ones only in the long offset.
            if (Is64bit) return Visa64.viIn8Ex(vi, accSpace, offset, out val8);
            else return Visa32.viIn8Ex(vi, accSpace, offset, out val8); 
        }

        ///<summary>
        /// Writes in an 8-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val8">[Input] The value to write to bus.</param>
        public static int viOut8Ex(int vi, short accSpace, long offset, byte val8)
        {
            if (Is64bit) return Visa64.viOut8Ex(vi, accSpace, offset, val8);
            else return Visa32.viOut8Ex(vi, accSpace, offset, val8); 
        }
        
        ///<summary>
        /// Reads in an 16-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val8">[Output] The value that was read.</param>
        public static int viIn16Ex(int vi, short accSpace, long offset, out short val16)
        {
            if (Is64bit) return Visa64.viIn16Ex(vi, accSpace, offset, out val16);
            else return Visa32.viIn16Ex(vi, accSpace, offset, out val16); 
        }

        ///<summary>
        /// Writes in an 16-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val8">[Input] The value to write to bus.</param>
        public static int viOut16Ex(int vi, short accSpace, long offset, short val16)
        {
            if (Is64bit) return Visa64.viOut16Ex(vi, accSpace, offset, val16);
            else return Visa32.viOut16Ex(vi, accSpace, offset, val16); 
        }

        ///<summary>
        /// Reads in an 32-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val8">[Output] The value that was read.</param>
        public static int viIn32Ex(int vi, short accSpace, long offset, out int val32)
        {
            if (Is64bit) return Visa64.viIn32Ex(vi, accSpace, offset, out val32);
            else return Visa32.viIn32Ex(vi, accSpace, offset, out val32); 
        }

        ///<summary>
        /// Writes in an 32-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val8">[Input] The value to write to bus.</param>
        public static int viOut32Ex(int vi, short accSpace, long offset, int val32)
        {
            if (Is64bit) return Visa64.viOut32Ex(vi, accSpace, offset, val32);
            else return Visa32.viOut32Ex(vi, accSpace, offset, val32); 
        }

        ///<summary>
        /// Reads in an 64-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val8">[Output] The value that was read.</param>
        public static int viIn64Ex(int vi, short accSpace, long offset, out long val64)
        {
            if (Is64bit) return Visa64.viIn64Ex(vi, accSpace, offset, out val64);
            else return Visa32.viIn64Ex(vi, accSpace, offset, out val64); 
        }

        ///<summary>
        /// Writes in an 64-bit value from the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="val8">[Input] The value to write to bus.</param>
        public static int viOut64Ex(int vi, short accSpace, long offset, long val64)
        {
            if (Is64bit) return Visa64.viOut64Ex(vi, accSpace, offset, val64);
            else return Visa32.viOut64Ex(vi, accSpace, offset, val64); 
        }

        ///<summary>
        /// Moves a block of 64-bit from the specified memory space and offset into local memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveIn64(int vi, short accSpace, int offset, int length, long[] buf64)
        {
            // length counts 64-bit elements and must fit in buf64.
            if (Is64bit) return Visa64.viMoveIn64(vi, accSpace, offset, length, buf64);
            else return Visa32.viMoveIn64(vi, accSpace, offset, length, buf64); 
        }
        
        ///<summary>
        /// Moves a block of 64-bit from local memory to the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveOut64(int vi, short accSpace, int offset, int length, long[] buf64)
        {
            if (Is64bit) return Visa64.viMoveOut64(vi, accSpace, offset, length, buf64);
            else return Visa32.viMoveOut64(vi, accSpace, offset, length, buf64); 
        }

        ///<summary>
        /// Moves a block of data from the specified memory space and 
        /// offset into local memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveIn8Ex(int vi, short accSpace, long offset, int length, byte[] buf8)
        {
            if (Is64bit) return Visa64.viMoveIn8Ex(vi, accSpace, offset, length, buf8);
            else return Visa32.viMoveIn8Ex(vi, accSpace, offset, length, buf8); 
        }

        ///<summary>
        /// Moves a block of data from local memory to the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveOut8Ex(int vi, short accSpace, long offset, int length, byte[] buf8)
        {
            if (Is64bit) return Visa64.viMoveOut8Ex(vi, accSpace, offset, length, buf8);
            else return Visa32.viMoveOut8Ex(vi, accSpace, offset, length, buf8); 
        }

        ///<summary>
        /// Moves a block of data from the specified memory space and 
        /// offset into local memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveIn16Ex(int vi, short accSpace, long offset, int length, short[] buf16)
        {
            if (Is64bit) return Visa64.viMoveIn16Ex(vi, accSpace, offset, length, buf16);
            else return Visa32.viMoveIn16Ex(vi, accSpace, offset, length, buf16); 
        }

        ///<summary>
        /// Moves a block of data from local memory to the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveOut16Ex(int vi, short accSpace, long offset, int length, short[] buf16)
        {
            if (Is64bit) return Visa64.viMoveOut16Ex(vi, accSpace, offset, length, buf16);
            else return Visa32.viMoveOut16Ex(vi, accSpace, offset, length, buf16); 
        }

        ///<summary>
        /// Moves a block of data from the specified memory space and 
        /// offset into local memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveIn32Ex(int vi, short accSpace, long offset, int length, int[] buf32)
        {
            if (Is64bit) return Visa64.viMoveIn32Ex(vi, accSpace, offset, length, buf32);
            else return Visa32.viMoveIn32Ex(vi, accSpace, offset, length, buf32); 
        }

        ///<summary>
        /// Moves a block of data from local memory to the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveOut32Ex(int vi, short accSpace, long offset, int length, int[] buf32)
        {
            if (Is64bit) return Visa64.viMoveOut32Ex(vi, accSpace, offset, length, buf32);
            else return Visa32.viMoveOut32Ex(vi, accSpace, offset, length, buf32); 
        }

        ///<summary>
        /// Moves a block of data from the specified memory space and 
        /// offset into local memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveIn64Ex(int vi, short accSpace, long offset, int length, long[] buf64)
        {
            if (Is64bit) return Visa64.viMoveIn64Ex(vi, accSpace, offset, length, buf64);
            else return Visa32.viMoveIn64Ex(vi, accSpace, offset, length, buf64); 
        }

        ///<summary>
        /// Moves a block of data from local memory to the specified memory space and offset.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="accSpace">[Input] Specifies the address space.</param>
        /// <param name="offset">[Input] Offset (in bytes) of the address to be read from.</param>
        /// <param name="length">[Input] Number of sequential elements to move.</param>
        /// <param name="buf16">[Input/Output] The array of data to be read or 
        /// where the data will be placed.</param>
        public static int viMoveOut64Ex(int vi, short accSpace, long offset, int length, long[] buf64)
        {
            if (Is64bit) return Visa64.viMoveOut64Ex(vi, accSpace, offset, length, buf64);
            else return Visa32.viMoveOut64Ex(vi, accSpace, offset, length, buf64); 
        }

        ///<summary>
        /// Moves a block of data from the source to the destination as specified 
        /// by the source and destination.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="srcSpace">[Input] Specifies the source address space.</param>
        /// <param name="srcOffset">[Input] Offset (in bytes) of the source address to be read.</param>
        /// <param name="srcWidth">[Input] Specifies the data width of the source.</param>
        /// <param name="destSpace">[Input] Specifies the destination address space.</param>
        /// <param name="destOffset">[Input] Offset (in bytes) of the source address to be written.</param>
        /// <param name="destWidth">Specifies the data width of the destination.</param>
        /// <param name="srcLenghth">[Input] Number of sequential elements to move.</param>
        public static int viMoveEx(int vi, short srcSpace, long srcOffset, short srcWidth,
            short destSpace, long destOffset, short destWidth, int srcLength)
        {
            if (Is64bit) return Visa64.viMoveEx(vi, srcSpace, srcOffset, srcWidth,
                destSpace, destOffset, destWidth, srcLength);
            else return Visa32.viMoveEx(vi, srcSpace, srcOffset, srcWidth,
                destSpace, destOffset, destWidth, srcLength);
        }

        ///<summary>
        /// Moves a block of data from the source to the destination as specified 
        /// by the source and destination in asynchronous mode.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="srcSpace">[Input] Specifies the source address space.</param>
        /// <param name="srcOffset">[Input] Offset (in bytes) of the source address to be read.</param>
        /// <param name="srcWidth">[Input] Specifies the data width of the source.</param>
        /// <param name="destSpace">[Input] Specifies the destination address space.</param>
        /// <param name="destOffset">[Input] Offset (in bytes) of the source address to be written.</param>
        /// <param name="destWidth">Specifies the data width of the destination.</param>
        /// <param name="srcLenghth">[Input] Number of sequential elements to move.</param>
        /// <param name="jobId">Job ID of the asynchronous operation.</param> 
        public static int viMoveAsyncEx(int vi, short srcSpace, long srcOffset, short srcWidth,
            short destSpace, long destOffset, short destWidth, int srcLength, out int jobId)
        {
            if (Is64bit) return Visa64.viMoveAsyncEx(vi, srcSpace, srcOffset, srcWidth,
                destSpace, destOffset, destWidth, srcLength, out jobId);
            else return Visa32.viMoveAsyncEx(vi, srcSpace, srcOffset, srcWidth,
                destSpace, destOffset, destWidth, srcLength, out jobId);
        }

        ///<summary>
        /// Maps the specified memory space into a process's virtual memory.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="mapSpace">[Input] Specifies the address space.</param>
        /// <param name="mapOffset">[Input] Offset (in bytes) of the memory to be mapped.</param>
        /// <param name="mapSize">[Input] Amount of memory to be mapped starting from the 
        /// given offset.</param>
        /// <param name="accMode">[Input] operation specific.</param>
        /// <param name="suggested">[Input] operation specific.</param>
        /// <param name="address">[Output] Address in the process space where the memory was mapped.</param>
        public static int viMapAddressEx(int vi, short mapSpace, long mapOffset, int mapSize,
            short accMode, int suggested, out int address)
        {
            if (Is64bit) return Visa64.viMapAddressEx(vi, mapSpace, mapOffset, mapSize, accMode,
                suggested, out address);
            else return Visa32.viMapAddressEx(vi, mapSpace, mapOffset, mapSize, accMode,
                suggested, out address);
        }

        // 'Allocate and Free Memory'
        // ==========================
        ///<summary>
        /// Allocates memory from a resource's memory region.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="memSize">[Input] Size of memory window requested.</param>
        /// <param name="offset">[Output] offset/address to the mapped memory.</param>
        public static int viMemAllocEx(int vi, int memSize, out long offset)
        {
            // The offset is a long here, while viMemAlloc returns an int offset. Free it with
            // viMemFreeEx and the same value.
            if (Is64bit) return Visa64.viMemAllocEx(vi, memSize, out offset);
            else return Visa32.viMemAllocEx(vi, memSize, out offset); 
        }

        ///<summary>
        /// Frees memory allocated using the viMemAlloc operation.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="offset">[Input] Offset/address to the mapped memory.</param>
        public static int viMemFreeEx(int vi, long offset)
        {
            // offset must be the value returned by viMemAllocEx.
            if (Is64bit) return Visa64.viMemFreeEx(vi, offset);
            else return Visa32.viMemFreeEx(vi, offset); 
        }

        ///<summary>
        /// Reads in a 64-bit value from an address previously mapped with viMapAddress.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="address">[Input] Address to read from.</param>
        /// <param name="val64">[Output] Data read from bus.</param>
        public static void viPeek64(int vi, int address, out long val64)
        { if (Is64bit) Visa64.viPeek64(vi, address, out val64); else Visa32.viPeek64(vi, address, out val64); }
        
        ///<summary>
        /// Writes in a 64-bit value to an address previously mapped with viMapAddress.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="address">[Input] Address to write to.</param>
        /// <param name="val64">[Input] Data to write to bus.</param>
        public static void viPoke64(int vi, int address, long val64)
        { if (Is64bit) Visa64.viPoke64(vi, address, val64); else Visa32.viPoke64(vi, address, val64); }

        ///<summary>
        /// Allocates memory from a resource's memory region.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="memSize">[Input] Size of memory window requested.</param>
        /// <param name="offset">[Output] offset/address to the mapped memory.</param>
        public static int viMemAlloc(int vi, int memSize, out int offset)
        {
            // Free it with viMemFree and the returned offset.
            if (Is64bit) return Visa64.viMemAlloc(vi, memSize, out offset);
            else return Visa32.viMemAlloc(vi, memSize, out offset); 
        }

        ///<summary>
        /// Frees memory allocated using the viMemAlloc operation.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="offset">[Input] Offset/address to the mapped memory.</param>
        public static int viMemFree(int vi, int offset)
        {
            if (Is64bit) return Visa64.viMemFree(vi, offset);
            else return Visa32.viMemFree(vi, offset); 
        }


        // 'GPIB-Specific Operations' 
        // ==========================
        ///<summary>
        /// Controls the state of the GPIB REN interface line, and optionally the remote/local
        /// state of the device.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="mode">[Input] Specifies the state of the REN line and optionally 
        /// the device remote/local state.</param>
        public static int viGpibControlREN(int vi, short mode)
        {
            if (Is64bit) return Visa64.viGpibControlREN(vi, mode);
            else return Visa32.viGpibControlREN(vi, mode); 
        }

        ///<summary>
        /// Controls the state of the GPIB ATN interface line, and optionally the active 
        /// controller state of local controller.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="mode">[Input] Specifies the state of the ATN line and optionally 
        /// the local active controller state.</param> 
        public static int viGpibControlATN(int vi, short mode)
        {
            if (Is64bit) return Visa64.viGpibControlATN(vi, mode);
            else return Visa32.viGpibControlATN(vi, mode); 
        }

        ///<summary>
        /// Asserts the IFC line to become the Controller in Charge.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        public static int viGpibSendIFC(int vi)
        {
            if (Is64bit) return Visa64.viGpibSendIFC(vi);
            else return Visa32.viGpibSendIFC(vi); 
        }

        ///<summary>
        /// Write GPIB command bytes on the bus.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="buffer">[Input] The data to be written.</param>
        /// <param name="count">[Input] Number of bytes to be written.</param>
        /// <param name="retCount">[Output] Number of bytes actually transferred.</param>
        public static int viGpibCommand(int vi, string buffer, int count, out int retCount)
        {
            // count bytes are taken from the string. Keep count no larger than buffer.Length.
            if (Is64bit) return Visa64.viGpibCommand(vi, buffer, count, out retCount);
            else return Visa32.viGpibCommand(vi, buffer, count, out retCount); 
        }

        ///<summary>
        /// Tell the GPIB device at the specified address to become controller in charge (CIC).
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="primAddr">[Input] Primary address of GPIB device to which you want to pass control.</param>
        /// <param name="secAddr">[Input] Secondary address of device to which you want to pass control.</param>
        public static int viGpibPassControl(int vi, short primAddr, short secAddr)
        {
            // secAddr uses the library's value for no secondary address when the device has none.
            if (Is64bit) return Visa64.viGpibPassControl(vi, primAddr, secAddr);
            else return Visa32.viGpibPassControl(vi, primAddr, secAddr); 
        }


        // 'VXI / MXI Specific Operations'
        // ===============================
        ///<summary>
        /// Sends the device the specified command and returns the response.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="mode">[Input] Specifies whether the devCmd is a Signal Register 
        /// or Data Low command.</param>
        /// <param name="devCmd">[Input] Command to be sent to the device.</param>
        /// <param name="devResponse">[Output] Response from the device.</param>
        public static int viVxiCommandQuery(int vi, short mode, int devCmd, out int devResponse)
        {
            // devResponse is valid only when the returned status is not negative.
            if (Is64bit) return Visa64.viVxiCommandQuery(vi, mode, devCmd, out devResponse);
            else return Visa32.viVxiCommandQuery(vi, mode, devCmd, out devResponse);
        }

        ///<summary>
        /// Asserts the specified utility bus signal.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="line">[Input] Specifies the utility bus signal to assert.</param> 
        public static int viAssertUtilSignal(int vi, short line)
        {
            if (Is64bit) return Visa64.viAssertUtilSignal(vi, line);
            else return Visa32.viAssertUtilSignal(vi, line); 
        }

        ///<summary>
        /// Asserts the specified device interrupt or signal.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="mode">[Input] Specifies how to assert the interrupt.</param> 
        /// <param name="statusID">[Input] Status value to be presented during an interrupt acknowledge cycle.</param> 
        public static int viAssertIntrSignal(int vi, short mode, int statusID)
        {
            if (Is64bit) return Visa64.viAssertIntrSignal(vi, mode, statusID);
            else return Visa32.viAssertIntrSignal(vi, mode, statusID); 
        }

        ///<summary>
        /// Maps trigSrc to trigDest.
        /// Overloaded. Please see the chm or the visa.cs to see the constant definitions
        /// trigSrc and trigDest can take.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="trigSrc">[Input] Source line from which to map.</param>
        /// <param name="trigDest">[Input] Destination line to which to map.</param>
        /// <param name="mode">[Input] Use AG_VI_TRIG_LEVEL_ASYNC to specify that the trigger 
        /// signal is state sensitive rather than edge sensitive.</param>
        public static int viMapTrigger(int vi, short trigSrc, short trigDest, short mode)
        {
            // A mapping stays active until viUnmapTrigger is called with the same source and
            // destination.
            if (Is64bit) return Visa64.viMapTrigger(vi, trigSrc, trigDest, mode);
            else return Visa32.viMapTrigger(vi, trigSrc, trigDest, mode); 
        }

        ///<summary>
        /// Removes a previously defined trigger mapping.
        /// Overloaded. Please see the chm or the visa.cs to see the constant definitions
        /// trigSrc and trigDest can take.
        /// </summary>
        /// <param name="vi">Unique logical identifier to the session.</param>
        /// <param name="trigSrc">[Input] Source line from which to unmap.</param>
        /// <param name="trigDest">[Input] Destination line to which to unmap.</param>
        public static int viUnmapTrigger(int vi, short trigSrc, short trigDest)
        {
            if (Is64bit) return Visa64.viUnmapTrigger(vi, trigSrc, trigDest);
            else return Visa32.viUnmapTrigger(vi, trigSrc, trigDest); 
        }


        // 'USB-Specific Operations'
        // =========================
        ///<summary>
        /// Performs a USB control pipe transfer to the specified device.
        /// </summary>
        public static int viUsbControlOut(int vi, short bmRequestType, short bRequest, 
            short wValue, short wIndex, short wLength, byte[] buf)
        {
            // The USB setup fields are passed as short, so values above 32767 need an unchecked
            // cast. buf should hold at least wLength bytes.
            if (Is64bit) return Visa64.viUsbControlOut(vi, bmRequestType, bRequest, wValue,
                wIndex, wLength, buf);
            else return Visa32.viUsbControlOut(vi, bmRequestType, bRequest, wValue, 
                wIndex, wLength, buf);
        }

        ///<summary>
        /// Performs a USB control pipe transfer from the specified device.
        /// </summary>
        public static int viUsbControlIn(int vi, short bmRequestType, short bRequest, short wValue,
            short wIndex, short wLength, byte[] buf, out short retCnt)
        {
            // retCnt reports how many bytes were placed in buf, which must hold at least wLength
            // bytes.
            if (Is64bit) return Visa64.viUsbControlIn(vi, bmRequestType, bRequest, wValue,
                wIndex, wLength, buf, out retCnt);
            else return Visa32.viUsbControlIn(vi, bmRequestType, bRequest, wValue,
                wIndex, wLength, buf, out retCnt);
        }

    }
}
