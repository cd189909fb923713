/*
 * Wraps System.Diagnostics.Process lookups. One method tests whether any running process name
 * contains a text, one gets a process id by exact name, and one kills a process by id and waits
 * for it to end. Each call takes a fresh snapshot of processes.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace QuaveNex
{
    /// <summary>
    /// Process관리 
    /// </summary>
    public class AQ_Process
    {
        /// <summary>
        /// 프로세스 실행중
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsProcessOpen(string name)
        {
            Process clsProcess;

            Process[] ProcessArr = Process.GetProcesses();

            //Application Process명으로 Loop 
            for (int i = 0; i < ProcessArr.Length; i++)
            {
                clsProcess = ProcessArr[i];
                // This is a case-sensitive substring test, so "note" matches a process named
                // "notepad".
                if (clsProcess.ProcessName.Contains(name))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// PID
        /// </summary>
        /// <param name="name">Process Name</param>
        /// <returns></returns>
        public int GetPid(string name)
        {
            Process[] ProcessArr = Process.GetProcessesByName(name);

            // Returns 0 when no process has the name. With several matches, only the first id in
            // the returned array is used.
            if (ProcessArr.Length == 0) return 0;

            return ProcessArr[0].Id;
        }
        /// <summary>
        /// Process 종료
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public bool KillByPid(int pid)
        {
            Process myProcess;

            // GetProcessById throws when no process has this id, so the method either returns true
            // or throws.
            myProcess = Process.GetProcessById(pid);
            myProcess.Kill();
            myProcess.WaitForExit();

            return true;
        }


    }
}
