/*
 * Runs adb commands by piping each one into a hidden cmd process and reading everything it prints
 * back. Adb_Shell does all process handling; the other methods build command lines from a device
 * serial passed through SafeSerial. The same Adb_Shell call either strips the cmd banner or checks
 * the device list, depending on whether a second argument is given. GET_SCREEN and CONTENT_SCREEN
 * take a screenshot on the phone, pull it to screen.png, and retry up to five times.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Linq;

namespace NCafePost
{
    public class ADBController
    {
        /// <summary>
        /// With value null the cmd banner, the startup path and the echoed command are cut from the
        /// output; with any non-null value the banner stays, and for a "devices" command an empty
        /// string is returned when no device line follows the header.
        /// </summary>
        public static string Adb_Shell(string argument, string value = null)
        {
            string results = string.Empty;
            ProcessStartInfo info = new ProcessStartInfo();
            Process process = new Process();

            info.FileName = "cmd";
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardInput = true;
            info.RedirectStandardError = true;

            process.EnableRaisingEvents = false;
            process.StartInfo = info;
            process.Start();

            // Standard input is closed after the single command so cmd reaches end of input and
            // exits, which lets ReadToEnd below return.
            process.StandardInput.Write(argument + Environment.NewLine);
            process.StandardInput.Close();


            results = process.StandardOutput.ReadToEnd();
            if (value == null)
            {
                process.WaitForExit();
                process.Close();
                results = results.Replace(System.Windows.Forms.Application.StartupPath, "").Replace(argument, "");
                // Keeps only what follows the console banner and drops the ">" prompt characters
                // left by the echoed prompt lines.
                results = results.Substring(results.IndexOf("All rights reserved.") + "All rights reserved.".Length).Replace(">", "");
                return results;
            }
            else
            {
                process.WaitForExit();
                process.Close();
                if (argument.IndexOf("devices") > -1)
                {
                    // The header must sit past index 0, because the banner and echoed prompt come
                    // first in cmd output.
                    if (results.IndexOf("List of devices attached") > 0 == false)
                        return string.Empty;
                    // After the header, element 0 of the CRLF split is the empty rest of the
                    // header line and element 1 is the first device line, e.g.
                    // "emulator-5554\tdevice"; an empty element means no device is attached.
                    if (Regex.Split(Regex.Split(results, "List of devices attached")[1], "\\r\\n")[1] == "")
                        return string.Empty;
                }
                return results.Replace(System.Windows.Forms.Application.StartupPath, "").Replace(argument, "");
            }
        }

        // 명령줄에 들어가는 기기 시리얼에서 허용되지 않는 문자 제거
        private static string SafeSerial(string serial)
        {
            // Keeps only letters, digits and . : _ -, so a serial such as "emulator-5554" passes
            // unchanged while spaces or shell operators are removed before the serial is joined
            // into a cmd line.
            return serial == null ? null : Regex.Replace(serial, @"[^A-Za-z0-9.:_\-]", "");
        }

        public static bool Adb_IsDevice()
        {
            string results = Adb_Shell("adb devices");
            if (results.LastIndexOf("attached") < 0)
                return false;
            // Takes the text after the last "attached" (8 characters long); e.g.
            // "...attached\r\nemulator-5554\tdevice" leaves "emulator-5554\tdevice", which is
            // non-empty, so a device is reported.
            results = results.Substring(results.LastIndexOf("attached") + 8).Replace(">", "").Trim();

            if (results.Equals(string.Empty))
                return false;
            else
                return true;
        }

        public static bool GET_SCREEN(string DeviceID)
        {
            for (int i = 0; i < 5; i++)
            {
                string destpath = System.Windows.Forms.Application.StartupPath + "\\screen.png";

                // Deleting the old file first makes the existence check below prove that this
                // attempt's pull succeeded.
                if (File.Exists(destpath))
                    File.Delete(destpath);

                Adb_Shell("adb -s " + SafeSerial(DeviceID) + " shell screencap -p /sdcard/screen.png");
                Adb_Shell("adb -s " + SafeSerial(DeviceID) + " pull /sdcard/screen.png");
                if (File.Exists(destpath))
                    return true;
            }
            return false;
        }
        public static bool CONTENT_SCREEN(string DeviceID)
        {
            for (int i = 0; i < 5; i++)
            {
                string destpath = System.Windows.Forms.Application.StartupPath + "\\screen.png";
                if (File.Exists(destpath))
                    File.Delete(destpath);

                Adb_Shell("adb -s " + SafeSerial(DeviceID) + " shell screencap -p /sdcard/screen.png");
                Adb_Shell("adb -s " + SafeSerial(DeviceID) + " pull /sdcard/screen.png");
                if (File.Exists(destpath))
                    return true;
            }
            return false;
        }
        public static string TAP(string Serialnum, int X, int Y)
        {
            // Returns the cleaned cmd output of the tap command.
            return Adb_Shell("adb -s " + SafeSerial(Serialnum) + " shell input tap " + X + " " + Y);
        }
        public static string SWIPE(string Serialnum, int X, int Y)
        {
            // The start and end points are the same, so this is a zero-length swipe held at one
            // point.
            return Adb_Shell("adb -s " + SafeSerial(Serialnum) + " shell input swipe " + X.ToString() + " " + Y.ToString() + " " + X.ToString() + " " + Y.ToString());
        }
    }
}
