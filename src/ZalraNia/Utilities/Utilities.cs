using System;
using System.Diagnostics;
using ZalraNia.Infrastructure;

namespace ZalraNia.Utilities
{
  class Utilities
  {

    /**
      * Attach the vs code debugger if the server is started in debugger mode the code will enter into a tight loop so that you can attach the debugger to the code and debug the 
      */
    public static void AttachDebugerIfNeeded()
    {
#if DEBUG
      if (InputProvider.IsDebug)
      {
        Console.WriteLine("Waiting For Debugger to attach:");
        while (!Debugger.IsAttached)
        {
          // loop until the debugger is attached 
          System.Threading.Thread.Sleep(10);
        }
        Console.WriteLine("\n Calling Debugger.Break to force debugger");
        Debugger.Break();
        Console.WriteLine("\n Debugger is attached \n");
      }
#endif
    }


    internal static string GetUniqueRunId(string ownerUri, string executionId)
    {
      return ownerUri + "/" + executionId;
    }
  }
}
