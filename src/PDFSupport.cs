using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using PdfSharpCore.Pdf.Security;


namespace PDFProtector
{
    /// <summary>
    /// The PDF engine behind PageProcess, on PdfSharpCore. Each method writes szFile, protected,
    /// under the same name in szOutFolder and returns 0, or 1 when the PDF can't be read, 3 when
    /// it can't be protected and 2 when the result can't be written. None throws.
    /// </summary>
    class PDFSupport
    {
        /// <summary>
        /// Standard PDF security. The owner password is new and random for every file, so nobody
        /// can lift the permissions; a non-empty szPassword is needed to open the document. An
        /// expiry adds an open action that closes the document once the day is past, and goes
        /// into the document information for a viewer that checks a time server.
        /// </summary>
        public static int Protect(string szFile, string szOutFolder, bool blOption,
            bool blImplementExpiry, int intYear, int intMonth, int intDay, bool blUseTimeServer, string strExpiryMessage,
            string szPassword, bool blPrintEnabled, bool blPrintHiRes, bool blCaptureEnabled, bool blCaptureAccessible, bool blHidename)
        {
            return ProtectWith(szFile, szOutFolder, szPassword, (pDoc, pSecurity) =>
            {
                pSecurity.PermitPrint = blPrintEnabled;
                pSecurity.PermitFullQualityPrint = blPrintHiRes;
                pSecurity.PermitExtractContent = blCaptureEnabled;
                pSecurity.PermitAccessibilityExtractContent = blCaptureAccessible;

                //  Show the title, not the file name, in the viewer's title bar
                if (blHidename)
                    pDoc.ViewerPreferences.DisplayDocTitle = true;

                if (blImplementExpiry)
                {
                    DateTime dtExpiry = new DateTime(intYear, intMonth, intDay);
                    pDoc.Info.Elements.SetString("/ExpiryDate", dtExpiry.ToString("yyyy-MM-dd"));
                    pDoc.Info.Elements.SetString("/ExpiryMessage", strExpiryMessage);
                    pDoc.Info.Elements.SetBoolean("/TimeServer", blUseTimeServer);

                    //  Closes from the first moment after the expiry day, in the viewer's clock
                    DateTime dtEnd = dtExpiry.AddDays(1);
                    string szScript = String.Format(
                        "if (new Date() >= new Date({0}, {1}, {2})) {{ app.alert(\"{3}\"); this.closeDoc(true); }}",
                        dtEnd.Year, dtEnd.Month - 1, dtEnd.Day,
                        strExpiryMessage.Replace("\\", "\\\\").Replace("\"", "\\\""));
                    PdfDictionary pAction = new PdfDictionary(pDoc);
                    pAction.Elements.SetName("/S", "/JavaScript");
                    pAction.Elements.SetString("/JS", szScript);
                    pDoc.Internals.Catalog.Elements["/OpenAction"] = pAction;
                }
            });
        }

        /// <summary>
        /// Nothing is permitted; the DRM viewer gets the rights from szDocumentURL.
        /// </summary>
        public static int ProtectDRM(string szFile, string szOutFolder, bool blOption, string szDocumentURL)
        {
            return ProtectWith(szFile, szOutFolder, "", (pDoc, pSecurity) =>
                pDoc.Info.Elements.SetString("/DocumentURL", szDocumentURL));
        }

        /// <summary>
        /// Nothing is permitted; the domains that are set (not -1) go in as one entry.
        /// </summary>
        public static int ProtectDomain(string szFile, string szOutFolder, bool blOption, int intDomain1, int intDomain2, int intDomain3)
        {
            return ProtectWith(szFile, szOutFolder, "", (pDoc, pSecurity) =>
            {
                List<string> rgDomains = new List<string>();
                foreach (int intDomain in new int[] { intDomain1, intDomain2, intDomain3 })
                {
                    if (intDomain != -1)
                        rgDomains.Add(intDomain.ToString());
                }
                pDoc.Info.Elements.SetString("/Domains", String.Join(",", rgDomains));
            });
        }

        //
        //  Helpers
        //

        /// <summary>
        /// Opens szFile (1 on failure), secures it and lets pProtect add the rest (3 on failure),
        /// then saves it in szOutFolder (2 on failure).
        /// </summary>
        private static int ProtectWith(string szFile, string szOutFolder, string szPassword, Action<PdfDocument, PdfSecuritySettings> pProtect)
        {
            PdfDocument pDoc;
            try
            {
                pDoc = PdfReader.Open(szFile, PdfDocumentOpenMode.Modify);
            }
            catch (Exception)
            {
                return 1;
            }

            try
            {
                pProtect(pDoc, Secure(pDoc, szPassword));
            }
            catch (Exception)
            {
                return 3;
            }

            return Save(pDoc, szFile, szOutFolder);
        }

        /// <summary>
        /// 128 bit encryption with a random owner password and nothing permitted.
        /// </summary>
        private static PdfSecuritySettings Secure(PdfDocument pDoc, string szPassword)
        {
            PdfSecuritySettings pSecurity = pDoc.SecuritySettings;
            pSecurity.DocumentSecurityLevel = PdfDocumentSecurityLevel.Encrypted128Bit;
            if (!String.IsNullOrEmpty(szPassword))
                pSecurity.UserPassword = szPassword;
            pSecurity.OwnerPassword = Guid.NewGuid().ToString("N");

            pSecurity.PermitPrint = false;
            pSecurity.PermitFullQualityPrint = false;
            pSecurity.PermitExtractContent = false;
            pSecurity.PermitAccessibilityExtractContent = false;
            pSecurity.PermitModifyDocument = false;
            pSecurity.PermitAnnotations = false;
            pSecurity.PermitFormsFill = false;
            pSecurity.PermitAssembleDocument = false;
            return pSecurity;
        }

        /// <summary>
        /// PdfSharpCore writes the byte order mark of an encrypted Unicode string unencrypted,
        /// which garbles it for every other reader. So the document information's Unicode strings
        /// are stored as raw bytes, mark included, and a missing Creator, which PdfSharpCore would
        /// add in Unicode, is added as a plain string.
        /// </summary>
        private static int Save(PdfDocument pDoc, string szFile, string szOutFolder)
        {
            try
            {
                foreach (string szKey in new List<string>(pDoc.Info.Elements.Keys))
                {
                    PdfString pString = pDoc.Info.Elements[szKey] as PdfString;
                    if (pString != null && pString.Encoding == PdfStringEncoding.Unicode)
                    {
                        byte[] rgBytes = Encoding.BigEndianUnicode.GetBytes("\uFEFF" + pString.Value);
                        pDoc.Info.Elements[szKey] = new PdfString(Encoding.GetEncoding(28591).GetString(rgBytes), PdfStringEncoding.RawEncoding);
                    }
                }
                if (pDoc.Info.Elements["/Creator"] == null)
                    pDoc.Info.Elements.SetString("/Creator", "PDFProtector");

                pDoc.Save(Path.Combine(szOutFolder, Path.GetFileName(szFile)));
                return 0;
            }
            catch (Exception)
            {
                return 2;
            }
        }
    }
}
