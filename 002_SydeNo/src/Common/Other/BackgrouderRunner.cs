/*
 * Runs a method on a background thread and waits for it, pumping window messages meanwhile when a
 * form is open, so the UI stays responsive and the method may Invoke onto the UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Common.Other
{
    public class BackgrouderRunner
    {
        public delegate void MethodFrom();

        /// <summary>
        /// Returns once the method has finished; an exception it throws is logged.
        /// </summary>
        public static void Run(MethodFrom method)
        {
            Thread thread = new Thread(delegate ()
            {
                try { method(); }
                catch (Exception e) { Log.Add(e); }
            });
            thread.IsBackground = true;
            thread.Start();
            while (!thread.Join(50))
            {
                if (Application.OpenForms.Count > 0)
                    Application.DoEvents();
            }
        }
    }
}
