/*
 * Drives one shared Excel instance through COM interop to merge the worksheets of several workbook
 * files into one new workbook. Create_xlapp starts the instance once and then reuses it, and
 * Close_xlapp quits and releases it. On success MargeFiles leaves the instance open so the
 * returned workbook stays usable; on failure it closes the instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace IXRETRA
{
    public static class WPF_EXCEL
    {
        #region construct
        private static Application xlapp;
        private static Microsoft.Office.Interop.Excel.Application Create_xlapp(bool showapp)
        {
            // Reusing the stored instance prevents a second one, so showapp only matters when the
            // instance is first created.
            if (xlapp == null)//二重アプリ起動防止
            {
                xlapp = (Microsoft.Office.Interop.Excel.Application)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new System.Guid("00024500-0000-0000-C000-000000000046")));
                if (showapp == true)
                {
                    xlapp.Visible = true;//Excelアプリが開く　invisibleでは開かない
                    xlapp.Visible = false;//error対策　一度開いて閉じる
                }
            }
            return xlapp;
        }
        private static void Close_xlapp()
        {
            // Each step swallows its own exception, so a failed Quit still lets the COM release,
            // the null reset and the collection run.
            try { xlapp.Quit(); } catch { }
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlapp);
            }
            catch { }
            try
            {
                xlapp = null;
            }
            catch { }
            try
            {
                GC.Collect();
            }
            catch
            {
            }
        }
        #endregion

        #region public
        public static void OpenAppAndClose()
        {
            // When an instance already exists it is not made visible here, only quit.
            Create_xlapp(true);
            Close_xlapp();
        }
        public static Microsoft.Office.Interop.Excel.Workbook MargeFiles(List<string> HSpath,Microsoft.Office.Interop.Excel.Workbook err)
        {
            try
            {
                //エクセル開く
                Microsoft.Office.Interop.Excel.Application x = Create_xlapp(true);

                //Workbookを開く
                Microsoft.Office.Interop.Excel.Workbook HSwb = x.Workbooks.Add( System.Reflection.Missing.Value);

                for (int i = 0; i < HSpath.Count; i++)
                {
                    // Each source's sheets are copied after the last sheet of the new workbook, so
                    // sheet order follows the list, and the source then closes without saving. An
                    // empty list returns the new workbook with only its initial sheets.
                    Microsoft.Office.Interop.Excel.Workbook wb = x.Workbooks.Open(HSpath[i]);
                    wb.Worksheets.Copy(Type.Missing, HSwb.Worksheets[HSwb.Worksheets.Count]);
                    wb.Close(false);
                }

                return HSwb;
            }
            catch { 
                Close_xlapp();
                return err;
            }
        }
        #endregion
    }
}
