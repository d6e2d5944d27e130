using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Lxi.Timing
{
   /// <summary>
   /// ThreadAffinity - <br/>
   /// The ThreadAffinity class provides static methods to control or restore the thread binding.
   /// Not intended for end user use.
   /// </summary>
   public class ThreadAffinity
   {
      /// <summary>
      /// These are static and shared across threads, so overlapping Set and Restore calls on
      /// different threads overwrite each other's saved mask.
      /// </summary>
      static int m_oldAffinity;
      static int m_oldThread;

      [DllImport("Kernel32.dll")]
      static extern int GetCurrentThread();
      [DllImport("Kernel32.dll")]
      static extern int SetThreadAffinityMask(int hThread, int dwThreadAffinityMask);

      /// <summary>
      /// This binds the calling thread to the first processor and saves its previous mask for the
      /// matching restore.
      /// </summary>
      internal static void SetMyThreadAffinity()
      {
         // GetCurrentThread returns a pseudo-handle.
         m_oldThread = GetCurrentThread();
         m_oldAffinity = SetThreadAffinityMask(m_oldThread, 1);
      }

      internal static void RestoreMyThreadAffinity()
      {
         int newThread = GetCurrentThread();
         // The mask is only restored when the handle matches the one saved by the last Set call.
         if (newThread == m_oldThread)
         {
            // If Set failed, the saved mask is zero and this call also fails.
            SetThreadAffinityMask(newThread, m_oldAffinity);
         }

      } // RestoreMyThreadAffinity()

   }

}  // namespace Agilent.TMFramework.Lxi.Timing
