/*
 * Implements a two-party licensing handshake plus a set of WPF and WinForms helpers. On the
 * customer side, an order code is built by packing the user's public key and a PC id, then
 * encrypting them with a public key downloaded from a URL. On the issuing side, that order code is
 * decrypted with a private key, and a dated license key is built and encrypted back to the user's
 * public key. The issuer also gets upload instructions and a star-wrapped encrypted download URL
 * to send to the customer. The customer's software then turns that string back into a number of
 * usable days. Every encryption goes through STRING.RSA, which wraps a random password-style
 * symmetric key with RSA, and every packed string carries its own separator character chosen by
 * notHASstring.
 */
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SOLRIDOR_NETstandard;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace IXRETRA
{
    /// <summary>
    /// Static-only container class; its nested classes hold the licensing screens, OS and installer
    /// prompts, graph drawing and string, file, download and RSA helpers.
    /// </summary>
    public class WPF_GENERIC
    {
        /// <summary>
        /// Passes straight through to STRING.InputBox, which shows the Visual Basic input box with
        /// an empty title.
        /// </summary>
        public static string InputBox(string message, string defaultinput)
        {
            return WPF_GENERIC.STRING.InputBox(message, defaultinput);
        }

        /// <summary>
        /// The screen builders below store every control they create in these static fields, and
        /// the event handlers read those fields back. A builder must therefore run before its
        /// buttons can be clicked, and building a screen again replaces the controls the handlers
        /// see.
        /// </summary>
        public static class LICENCE
        {

            /// <summary>
            /// Becomes the initial, disabled text of the public-key URL box; the order-code button
            /// downloads from whatever that box holds, not from this constant directly.
            /// </summary>
            private const string SOLRIDOR_PUBLICKEY_URL = "http://publickey-host.example/software/software_publickey/publickey.txt";

            /// <summary>
            /// Its Text is the address the public key is fetched from; it is enabled only after the
            /// checkbox is ticked and the warning dialog is answered Yes.
            /// </summary>
            private static TextBox solridor_publickey_URL;
            private static TextBlock solridor_publickey_Info;
            private static CheckBox solridor_publickey_check;

            private static Button CreateOrdercode_button;
            /// <summary>
            /// These three hidden boxes carry the values passed to Screen_CreateOrdercode into the
            /// click handler, which has no other way to reach them.
            /// </summary>
            private static TextBox user_publickey_Input;
            private static TextBox user_privatekey_Input;
            private static TextBox pcid_Input;
            private static TextBox Ordercode_Show;
            private static TextBlock Ordercode_Info;
            private static TextBox Ordercode_Input;
            private static TextBlock solridor_privatekey_Info;
            private static TextBox solridor_privatekey_Input;
            private static TextBlock CreateLicensekeyFolder_Info;
            private static TextBox CreateLicensekeyFolder_Input;
            private static Button CreateLicensekey_Button;
            private static TextBlock FollowInstructions_Info;
            private static TextBox FollowInstructions_Text;
            /// <summary>
            /// Read by CreateLicensekey_Button_Click, which rejects the request when either date is
            /// unset and sets the times to the start and end of those days.
            /// </summary>
            private static DatePicker Licensekey_startday_Input;
            private static DatePicker Licensekey_finishday_Input;
            private static TextBox Licensekey_useday_Input;
            private static TextBlock Licensekey_startday_Info;
            private static TextBlock Licensekey_finishday_Info;
            private static TextBlock Licensekey_useday_Info;
            private static TextBlock CreateLicensekeyURL_Info;
            private static TextBox CreateLicensekeyURL_Input;


            /// <summary>
            /// Manual round trip: downloads the public key, builds an order code for fixed sample
            /// keys, then asks for a private-key file and calls the decoding branch of ordercode. A
            /// failed download or an unreadable key file stops it with a message.
            /// </summary>
            public static void test()
            {

                string 販売元公開鍵 = WPF_GENERIC.STRING.download(SOLRIDOR_PUBLICKEY_URL, "");
                if (販売元公開鍵 == null || 販売元公開鍵.Equals(""))
                {
                    MessageBox.Show("公開鍵のダウンロードに失敗しました");
                    return;
                }

                string user_publickey = "1111";
                string user_privatekey = "2222";
                string pcid = "";

                WPF_GENERIC.LICENCE.ORDERCODE.ordercode(true, 販売元公開鍵, "", ref user_publickey, ref user_privatekey, ref pcid);


                string 販売元秘密鍵ファイル = WPF_GENERIC.STRING.SelectFiles("ミナモの秘密鍵を指定してください", "E:\\", false, null)[0];
                string 販売元秘密鍵 = WPF_GENERIC.STRING.fileTOtext(販売元秘密鍵ファイル, "");

                if (販売元秘密鍵 == null || 販売元秘密鍵.Equals(""))
                {
                    MessageBox.Show("ミナモの秘密鍵を取得できませんでした");
                    return;
                }

                string 復号された公開鍵 = "";
                string 復号されたpcid = "";

                WPF_GENERIC.LICENCE.ORDERCODE.ordercode(false, "", 販売元秘密鍵, ref 復号された公開鍵, ref 復号されたpcid, ref pcid);



            }
            /// <summary>
            /// Builds the customer's order-code panel inside HSobj and wires its handlers. The
            /// caller's public key, private key and PC id are parked in hidden text boxes. The
            /// generated code appears in a read-only box for the user to copy.
            /// </summary>
            public static void Screen_CreateOrdercode(StackPanel HSobj, string user_publickey,
                string user_privatekey, string pcid)
            {
                solridor_publickey_URL = new TextBox();
                solridor_publickey_URL.Width = 200;
                solridor_publickey_URL.Text = SOLRIDOR_PUBLICKEY_URL;
                solridor_publickey_URL.IsEnabled = false;
                solridor_publickey_Info = new TextBlock();
                solridor_publickey_Info.Text = new languagestring
                {
                    Japanese = "注文コード作成用ファイル",
                    English = "Order code creation file",
                    ChineseSimplified = "订单代码创建文件",
                    ChineseTraditional = "訂單代碼創建文件",
                    Spain = "Archivo de creación de código de pedido",
                }.str();
                // Ticking the box asks for confirmation before unlocking the URL; unticking locks
                // it again immediately.
                solridor_publickey_check = new CheckBox();
                solridor_publickey_check.IsChecked = false;
                solridor_publickey_check.Checked += solridor_publickey_checked;
                solridor_publickey_check.Unchecked += solridor_publickey_unchecked;

                CreateOrdercode_button = new Button();
                CreateOrdercode_button.Content = new languagestring
                {
                    Japanese = "注文コード作成",
                    English = "Order code creation",
                    ChineseTraditional = "訂單代碼創建",
                    ChineseSimplified = "订单代码创建",
                    Spain = "Creación de código de pedido",
                }.str();
                CreateOrdercode_button.Click += CreateOrdercode_button_click;

                user_publickey_Input = new TextBox();
                user_publickey_Input.Text = user_publickey;
                // Hidden rather than omitted so the values live in controls the static click
                // handler can read.
                user_publickey_Input.Visibility = Visibility.Hidden;

                user_privatekey_Input = new TextBox();
                user_privatekey_Input.Text = user_privatekey;
                user_privatekey_Input.Visibility = Visibility.Hidden;

                pcid_Input = new TextBox();
                pcid_Input.Text = pcid;
                pcid_Input.Visibility = Visibility.Hidden;

                TextBlock Ordercode_Info_Below = new TextBlock();
                Ordercode_Info_Below.Text = new languagestring
                {
                    Japanese = "上のボタンを押下し、下の欄に出現した文字列（注文コード）を、注文ウェブサイトの所定欄にコピー＆ペーストしてください",
                    English = "Please push the upper button, and copy and paste the character string (order code) that appeared in the lower field to the specified field on the order website.",
                    ChineseSimplified = "请按下上部按钮，将下方字段中出现的字符串（订单代码）复制并粘贴到订单网站上的指定字段。",
                    ChineseTraditional = "請按下上部按鈕，將下方字段中出現的字符串（訂單代碼）複製並粘貼到訂單網站上的指定字段。",
                    Spain = "Presione el botón superior y copie y pegue la cadena de caracteres (código de pedido) que apareció en el campo inferior en el campo especificado en el sitio web de pedidos.",
                }.str();

                Ordercode_Info_Below.Width = 400;
                Ordercode_Info_Below.HorizontalAlignment = HorizontalAlignment.Left;
                Ordercode_Info_Below.TextWrapping = TextWrapping.Wrap;

                // Read-only, so the user can only copy from it; the TextChanged hook regenerates
                // the code only while the box is enabled (see Ordercode_Show_TextChanged).
                Ordercode_Show = new TextBox();
                Ordercode_Show.Text = "";
                Ordercode_Show.Width = 400;
                Ordercode_Show.Height = 50;
                Ordercode_Show.HorizontalAlignment = HorizontalAlignment.Left;
                Ordercode_Show.TextWrapping = TextWrapping.Wrap;
                Ordercode_Show.Width = 400;
                Ordercode_Show.HorizontalAlignment = HorizontalAlignment.Left;
                Ordercode_Show.TextWrapping = TextWrapping.Wrap;
                Ordercode_Show.TextChanged += Ordercode_Show_TextChanged;




                Ordercode_Show.IsReadOnly = true;

                // Layout: A puts the URL box beside its checkbox, B stacks the caption over A, C
                // sets the button beside B, and D stacks C, the instructions, the code box and the
                // hidden inputs before D is added to HSobj.
                StackPanel A = new StackPanel();
                A.Orientation = Orientation.Horizontal;

                A.Children.Add(solridor_publickey_URL);
                A.Children.Add(solridor_publickey_check);

                StackPanel B = new StackPanel();
                B.Orientation = Orientation.Vertical;
                B.Children.Add(solridor_publickey_Info);
                B.Children.Add(A);

                StackPanel C = new StackPanel();
                C.Orientation = Orientation.Horizontal;
                C.Children.Add(CreateOrdercode_button);
                C.Children.Add(B);

                StackPanel D = new StackPanel();
                D.Orientation = Orientation.Vertical;
                D.Children.Add(C);
                D.Children.Add(Ordercode_Info_Below);
                D.Children.Add(Ordercode_Show);
                D.Children.Add(user_publickey_Input);
                D.Children.Add(user_privatekey_Input);
                D.Children.Add(pcid_Input);

                HSobj.Children.Add(D);

            }
            /// <summary>
            /// Builds the issuer's panel: order-code input, validity dates, usage days, private-key
            /// source, output folder and upload URL, then the create button and a read-only box
            /// where the resulting instructions are written.
            /// </summary>
            public static void Screen_CreateLicensekey(StackPanel HSobj)
            {
                Ordercode_Info = new TextBlock();
                Ordercode_Info.Text = "お客様より提供された注文コードを下欄に入力し「ライセンスキー作成」を押下してください";
                Ordercode_Input = new TextBox();
                Ordercode_Input.TextWrapping = TextWrapping.Wrap;
                Ordercode_Input.Width = 400;
                Ordercode_Input.Height = 50;


                Licensekey_startday_Info = new TextBlock();
                Licensekey_startday_Info.Text = "有効期間開始日：";
                Licensekey_startday_Input = new DatePicker();
                Licensekey_finishday_Info = new TextBlock();
                Licensekey_finishday_Info.Text = "有効期間終了日：";
                Licensekey_finishday_Input = new DatePicker();
                Licensekey_useday_Info = new TextBlock();
                Licensekey_useday_Info.Text = "有効日数：";
                Licensekey_useday_Input = new TextBox();

                Licensekey_startday_Input.Width = 200;
                Licensekey_finishday_Input.Width = 200;
                Licensekey_useday_Input.Width = 200;

                solridor_privatekey_Info = new TextBlock();
                solridor_privatekey_Info.Text = "ミナモ秘密鍵のフルパスを入力してください";
                solridor_privatekey_Input = new TextBox();
                solridor_privatekey_Input.TextWrapping = TextWrapping.Wrap;
                solridor_privatekey_Input.Width = 400;
                solridor_privatekey_Input.Height = 50;
                // Accepts several lines; the click handler tries each line, and then the whole
                // text, as either a key file path or key text, until one decodes the order code.
                solridor_privatekey_Input.AcceptsReturn = true;
                // Typing or pasting a folder path here opens a file picker on that folder and
                // replaces the text with the chosen paths, one per line.
                solridor_privatekey_Input.TextChanged += solridor_privatekey_Input_TextChanged;
                CreateLicensekeyFolder_Info = new TextBlock();
                CreateLicensekeyFolder_Info.Text = "ライセンスキーを、どこのフォルダに作成するかを指定してください";
                CreateLicensekeyFolder_Input = new TextBox();
                CreateLicensekeyFolder_Input.TextWrapping = TextWrapping.Wrap;
                CreateLicensekeyFolder_Input.Width = 400;
                CreateLicensekeyFolder_Input.Height = 50;
                CreateLicensekey_Button = new Button();
                CreateLicensekey_Button.Content = "ライセンスキー作成";
                CreateLicensekey_Button.Click += CreateLicensekey_Button_Click;
                CreateLicensekeyURL_Info = new TextBlock();
                CreateLicensekeyURL_Info.Text = "アップロード先URLを指定してください";
                CreateLicensekeyURL_Input = new TextBox();
                CreateLicensekeyURL_Input.TextWrapping = TextWrapping.Wrap;
                CreateLicensekeyURL_Input.Width = 400;
                CreateLicensekeyURL_Input.Height = 50;
                FollowInstructions_Info = new TextBlock();
                FollowInstructions_Info = new TextBlock();
                FollowInstructions_Info.Text = "次の指示に従ってください";
                FollowInstructions_Text = new TextBox();
                FollowInstructions_Text.Width = 400;
                FollowInstructions_Text.Height = 100;
                FollowInstructions_Text.IsReadOnly = true;
                FollowInstructions_Text.TextWrapping = TextWrapping.Wrap;

                HSobj.Children.Add(Ordercode_Info);
                HSobj.Children.Add(Ordercode_Input);

                // 
                // TableLayoutPanel1
                // 
                StackPanel TableLayoutPanel1 = new StackPanel();
                TableLayoutPanel1.Orientation = Orientation.Vertical;
                TableLayoutPanel1.Children.Add(Licensekey_startday_Info);
                TableLayoutPanel1.Children.Add(Licensekey_startday_Input);
                TableLayoutPanel1.Children.Add(Licensekey_finishday_Info);
                TableLayoutPanel1.Children.Add(Licensekey_finishday_Input);
                TableLayoutPanel1.Children.Add(Licensekey_useday_Info);
                TableLayoutPanel1.Children.Add(Licensekey_useday_Input);


                HSobj.Children.Add(TableLayoutPanel1);
                HSobj.Children.Add(solridor_privatekey_Info);
                HSobj.Children.Add(solridor_privatekey_Input);
                HSobj.Children.Add(CreateLicensekeyFolder_Info);
                HSobj.Children.Add(CreateLicensekeyFolder_Input);
                HSobj.Children.Add(CreateLicensekeyURL_Info);
                HSobj.Children.Add(CreateLicensekeyURL_Input);
                HSobj.Children.Add(CreateLicensekey_Button);
                HSobj.Children.Add(FollowInstructions_Info);
                HSobj.Children.Add(FollowInstructions_Text);


            }
            /// <summary>
            /// Adds the localized instructions and then the caller's own input box and button to
            /// HSobj. Each add is wrapped in an empty catch, so a null control or one that already
            /// has a parent is silently left out instead of failing the screen.
            /// </summary>
            public static void Screen_InputLicensekey(StackPanel HSobj, TextBox HSinput, Button HSbutton)
            {
                TextBlock Licensekey_Info = new TextBlock();
                Licensekey_Info.Text = LICENCE.Licensekey_Info().str();
                Licensekey_Info.TextWrapping = TextWrapping.Wrap;
                HSobj.Children.Add(Licensekey_Info);
                try
                {
                    HSinput.Height = 50;
                    HSinput.TextWrapping = TextWrapping.Wrap;
                    HSobj.Children.Add(HSinput);
                }
                catch { }
                try
                {
                    HSbutton.Content = "OK";
                    HSbutton.HorizontalAlignment = HorizontalAlignment.Right;
                    HSobj.Children.Add(HSbutton);
                }
                catch { }
            }

            /// <summary>
            /// Localized text telling the user when the key arrives and to paste it and press OK.
            /// </summary>
            private static languagestring Licensekey_Info()
            {
                return new languagestring
                {
                    Japanese = "ライセンスキー注文後、1週間～10日以内にライセンスキーを提供します。提供されたら、ライセンスキーを下の欄内にコピー＆ペーストし、「ＯＫ」を押下してください。",
                    English = "We will provide you a license key within 1 week to 10 days after ordering the license key. If provided, please copy and paste the license key in the field below and press [OK].",
                    ChineseTraditional = "我們將在訂購許可證密鑰後的1周到10天內為您提供許可證密鑰。 如果提供，請複制並粘貼下面的字段中的許可證密鑰，然後按“OK”。",
                    ChineseSimplified = "我们将在订购许可证密钥后的1周到10天内为您提供许可证密钥。 如果提供，请复制并粘贴下面的字段中的许可证密钥，然后按“OK”。",
                    Spain = "Le proporcionaremos una clave de licencia dentro de 1 semana a 10 días después de haber pedido la clave de licencia. Si se proporciona, copie y pegue la clave de licencia en el campo a continuación y presione [OK].",
                };
            }
            /// <summary>
            /// Turns what the customer pasted into a number of days, returning 0 on any failure
            /// after showing why. The text may be the star-wrapped encrypted download URL or the
            /// license key itself. The outcome is the license's usage days only when the key
            /// decrypts with user_privatekey, today falls inside its period, and its PC id equals
            /// HSpcid.
            /// </summary>
            public static int licensekeyURL_or_licensekey_TO_usedays(string HStext, string user_privatekey, string HSpcid)
            {
               
                string Htext復号;
                try
                {
                    // The stars are stripped before decryption because RSA.Decrypt treats the last
                    // character as its separator.
                    Htext復号 = HStext.Replace("★", "");
                    Htext復号 = WPF_GENERIC.STRING.RSA.Decrypt(Htext復号, user_privatekey, "");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("復号に失敗しました(" + ex.Message + ")", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                    Htext復号 = "";
                }

                string Hライセンスキー = "";
                try
                {

                    // If decryption failed the URL is empty, and download then returns its error
                    // value "" after its own message box, so control falls through to the fallback
                    // below.
                    Hライセンスキー = WPF_GENERIC.STRING.download(Htext復号, "");
                    if (Hライセンスキー == null || Hライセンスキー.Equals(""))
                    {
                        // No downloaded content means the pasted text is treated as the license
                        // key itself; licensekey strips its first and last characters, so it must
                        // still carry its stars.
                        Hライセンスキー = HStext;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("ライセンスキーを取得できませんでした(" + ex.Message + ")", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return 0;
                }


                DateTime 開始日 = new DateTime();
                DateTime 終了日 = new DateTime();
                string 公開鍵 = "";
                string Hライセンスキー_pcid = "";
                // Starts at int.MinValue so a value that was never filled in cannot pass as a real
                // day count.
                int Hライセンスキー有効日数 = int.MinValue;
                try
                {
                    // Decoding branch: fills the public key, PC id, dates and days from the key; a
                    // false result returns 0 without a message.
                    if (LICENCE.LICENCEKEY.licensekey(false, user_privatekey,
                        ref 公開鍵, ref Hライセンスキー_pcid, ref 開始日, ref 終了日, ref Hライセンスキー有効日数, ref Hライセンスキー) == false)
                    {
                        return 0;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("ライセンスキーから情報をぬきだすことができませんでした(" + ex.Message + ")", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return 0;
                }


                // Both bounds are inclusive. A key issued for 2024-04-01 to 2024-04-30 has end
                // time 23:59:59, so it is accepted at any moment on the 30th but rejected from
                // midnight of May 1.
                if (!(開始日 <= DateTime.Now && DateTime.Now <= 終了日))
                {
                    MessageBox.Show("ライセンスキーの有効期間外です", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return 0;
                }



                // Ties the key to one machine: the PC id packed in by the issuer must match the
                // caller's exactly.
                if (!Hライセンスキー_pcid.Equals(HSpcid))
                {
                    MessageBox.Show(
                        SOLRIDOR_NETstandard.GENERIC.STRING.LANGUAGE.このライセンスキーは本機では使用できません().str()
                        , "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return 0;
                }
                // This is the issuer's day count restored from the int.MaxValue - days encoding in
                // licensekeyA.
                return Hライセンスキー有効日数;
            }




            /// <summary>
            /// Downloads the public key from the URL box, then builds the order code from the
            /// hidden public-key and PC-id boxes. A failed download or failed encryption shows a
            /// message and leaves the code box disabled.
            /// </summary>
            private static void CreateOrdercode_button_click(object sender, EventArgs e)
            {
                // Disabling first makes the TextChanged fired by the assignment below return early
                // instead of re-entering this handler.
                Ordercode_Show.IsEnabled = false;
                string 公開鍵 = WPF_GENERIC.STRING.download(solridor_publickey_URL.Text, "");

                if (公開鍵 == null || 公開鍵.Equals(""))
                {
                    MessageBox.Show("注文コードの作成に必要な情報をダウンロードできませんでした", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // These go through ref parameters in the order public key, PC id, code;
                // B_ordercode receives the star-wrapped result.
                string A_user_publickey = user_publickey_Input.Text;
                string A_pcid = pcid_Input.Text;
                string B_ordercode = "";

                if (WPF_GENERIC.LICENCE.ORDERCODE.ordercode(true, 公開鍵, "", ref A_user_publickey, ref A_pcid, ref B_ordercode) == false)
                {
                    MessageBox.Show("注文コードの作成に失敗しました", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // Set while the box is still disabled, then re-enabled, so this write does not
                // trigger regeneration.
                Ordercode_Show.Text = B_ordercode;
                Ordercode_Show.IsEnabled = true;
            }
            /// <summary>
            /// Regenerates the code on any text change, but only while the box is enabled, which
            /// the click handler prevents during its own update.
            /// </summary>
            private static void Ordercode_Show_TextChanged(object sender, EventArgs e)
            {
                if (Ordercode_Show.IsEnabled == false) return;

                CreateOrdercode_button_click(sender, e);
            }
            /// <summary>
            /// Issuer flow: validate dates and days, decode the order code with one of the supplied
            /// private keys, build the license key, save it to a randomly named file, and encrypt a
            /// random upload URL with the customer's public key. It finishes by writing the upload
            /// steps and customer message into FollowInstructions_Text.
            /// </summary>
            private static void CreateLicensekey_Button_Click(object sender, EventArgs e)
            {
                if (Licensekey_startday_Input.SelectedDate == null || Licensekey_finishday_Input.SelectedDate == null)
                {
                    MessageBox.Show("ライセンスキーの有効開始日、終了日が指定指定されていません");
                    return;
                }

                //startdayの年月日と時分秒、finishdayの年月日と時分秒を繋ぎあわせる

                DateTime A_startday = Licensekey_startday_Input.SelectedDate.Value;
                DateTime A_goalday = Licensekey_finishday_Input.SelectedDate.Value;
                // Start is forced to 00:00:00 and goal to 23:59:59, so picking 1 April to 30 April
                // covers both whole days.
                A_startday = new DateTime(A_startday.Year, A_startday.Month, A_startday.Day, 0, 0, 0);
                A_goalday = new DateTime(A_goalday.Year, A_goalday.Month, A_goalday.Day, 23, 59, 59);

                //A_usedays
                int A_usedays = SOLRIDOR_NETstandard.GENERIC.INTEGER.strTOint(Licensekey_useday_Input.Text, int.MinValue);
                // strTOint returns int.MinValue for text that is not an integer, so blank,
                // non-numeric, zero and negative entries are all rejected here.
                if(A_usedays==int.MinValue||A_usedays<=0)
                {
                    MessageBox.Show("ライセンスキーの有効日数は、自然数のみ設定できます");
                    return;
                }


                //B_ordercode
                List<string> solridor_privatekey
                    = solridor_privatekey_Input.Text.Split("\r\n".ToCharArray()).ToList();
                // Candidates are every piece of the text split at CR and LF, which includes empty
                // pieces, followed by the whole text with stars removed. A pasted multi-line key
                // is therefore tried intact after the single-line candidates.
                solridor_privatekey.Add(solridor_privatekey_Input.Text.Replace("★", ""));
                string A_user_publickey = "";
                string A_pcid = "";
                string B_ordercode = Ordercode_Input.Text;
                // Failures inside the loop are swallowed so the next candidate is still tried.
                for (int i = 0; i <= solridor_privatekey.Count - 1; i++)
                {
                    try
                    {

                        // A candidate that names an existing file is replaced by that file's
                        // contents before decoding.
                        if (File.Exists(solridor_privatekey[i]))
                        {
                            solridor_privatekey[i] = WPF_GENERIC.STRING.fileTOtext(solridor_privatekey[i], "");
                        }

                        if (LICENCE.ORDERCODE.ordercode(
                                false, "", solridor_privatekey[i], ref A_user_publickey, ref A_pcid, ref B_ordercode))
                        {
                            break;
                        }
                        // Cleared so a partial fill from a failed attempt cannot be mistaken for
                        // success by the check after the loop.
                        A_pcid = "";
                    }
                    catch
                    {

                    }
                }
                // Success is judged by a non-empty PC id, not by the loop's boolean alone.
                if (A_pcid == null || A_pcid.Equals(""))
                {
                    MessageBox.Show("注文コードを復号できませんでした");
                    return;
                }

                //B_licencekey
                string B_licencekey = "";
                // Encoding branch: packs the PC id, dates and days and encrypts them with the
                // public key recovered from the order code.
                if (WPF_GENERIC.LICENCE.LICENCEKEY.licensekey(
                    true, "", ref A_user_publickey, ref A_pcid, ref A_startday, ref A_goalday, ref A_usedays, ref B_licencekey) == false)
                {
                    MessageBox.Show("ライセンスキーの作成に失敗しました");
                    return;
                }
                //CreateLicensekeyFolder_Input
                string B_licencekeyfile = "";
                B_licencekeyfile = CreateLicensekeyFolder_Input.Text;
                // The Substring yields a single backslash, so the file becomes
                // folder\randomname.txt; the folder text is not checked for a trailing separator.
                B_licencekeyfile = B_licencekeyfile + @"\".Substring(0, 1) + Path.GetRandomFileName() + ".txt";
                WPF_GENERIC.VOID.textTOfile(B_licencekeyfile, B_licencekey);

                string URL = "";
                string ライセンスキー = "";
                URL = CreateLicensekeyURL_Input.Text;
                if (URL == null || URL.Equals(""))
                {
                    MessageBox.Show("アップロード先URLが指定されていません");
                    return;
                }
                // Ensures exactly one slash before the random file name; for example, host/keys
                // becomes host/keys/abcd1234.xyz.txt.
                if (!URL.Substring(URL.Length - 1).Equals("/"))
                {
                    URL = URL + "/";
                }
                URL = URL + Path.GetRandomFileName() + ".txt";

                // Only the customer's private key can turn this back into the URL, which is how
                // licensekeyURL_or_licensekey_TO_usedays finds the file.
                ライセンスキー = WPF_GENERIC.STRING.RSA.Encrypt(A_user_publickey, URL, "");
                if (ライセンスキー == null || ライセンスキー.Equals(""))
                {
                    MessageBox.Show("アップロード先URLを暗号化できませんでした");
                    return;
                }
                // Step 1 gives the local file (A) and the upload URL (B); step 2 is the message to
                // send to the customer.
                List<string> FollowInstructions_Text_List = new List<string>();
                FollowInstructions_Text_List.Add("１：AをBにアップロードしてください【注：アップロード後、アップロード先のファイル名を変更する事】");
                FollowInstructions_Text_List.Add("A=" + B_licencekeyfile);
                FollowInstructions_Text_List.Add("B=" + URL);
                FollowInstructions_Text_List.Add("");
                FollowInstructions_Text_List.Add("２：お客様に下記の文言を送信してください");
                FollowInstructions_Text_List.Add("～～");
                string ライセンスキー説明 = "ご利用ありがとうございます。お客様がご用命されたライセンスキーが完成しましたのでご連絡いたします。\r\n下記の文字列を、ソフトウェアの「ライセンスキー入力欄」に入力し、インターネットに接続した状態でOKを押下してください。\r\nこの操作により、ライセンスキーが自動的にダウンロードされます。";
                FollowInstructions_Text_List.Add(ライセンスキー説明);

                // Stars mark the string's ends for the customer; the reading side removes them
                // before decrypting.
                FollowInstructions_Text_List.Add("★" + ライセンスキー + "★");


                // Repeats the validity window and day count that licensekeyA packed into the key.
                FollowInstructions_Text_List.Add("なお、このライセンスキーは、" +
                    A_startday.ToString() + "～" +
                    A_goalday.ToString() + "に読み込まれた場合のみ有効で、");

                FollowInstructions_Text_List.Add("読み込まれた日を1日目として" +
                    A_usedays.ToString() + "日目まで有効（すでにライセンスが存在する場合は、ライセンスを" +
                    A_usedays.ToString() + "日延長）します。");

                FollowInstructions_Text_List.Add("～～");


                FollowInstructions_Text.Text = string.Join("\r\n", FollowInstructions_Text_List.ToArray());

            }

            /// <summary>
            /// Asks for confirmation before enabling the URL box. A No answer leaves the box
            /// disabled while the checkbox stays ticked, so unticking and re-ticking asks again.
            /// </summary>
            private static void solridor_publickey_checked(object sender, EventArgs e)
            {

                //警告文
                languagestring 警告文substance = new languagestring();
                string 文＿English =
                    "【warning! WARNING!】This setting is an important setting for creating a license key.If you make a mistake, the information for creating the license key will not be created correctly.Please do not change the settings unless instructed by the administration. Do you want to change the settings ? ";
                警告文substance.English = 文＿English;
                警告文substance.Japanese =
                    "【警告！WARNING！！】この設定は、ライセンスキーを作成するための重要な設定です。万が一誤って設定すると、ライセンスキーを作成するための情報が正しく作成されなくなります。運営からの案内が無い限り、設定を変更しないでください。設定を変更しますか？\r\n" + 文＿English;
                警告文substance.ChineseSimplified =
                    "【警告！ 警告！！】此设置是创建许可证密钥的重要设置。 如果输入有误，则无法正确创建用于创建许可证密钥的信息。 除非主管部门指示，否则请勿更改设置。 要更改设置吗？\r\n" + 文＿English;
                警告文substance.ChineseTraditional =
                    "【警告！ 警告！！】此設置是創建許可證密鑰的重要設置。 如果輸入有誤，則無法正確創建用於創建許可證密鑰的信息。 除非主管部門指示，否則請勿更改設置。 要更改設置嗎？\r\n" + 文＿English;
                警告文substance.Spain =
                    "【¡Advertencia! ADVERTENCIA! ! 】Esta configuración es una configuración importante para crear una clave de licencia. Si comete un error, la información para crear la clave de licencia no se creará correctamente.Por favor, no cambie la configuración a menos que lo indique la administración. ¿Quieres cambiar la configuración?\r\n" + 文＿English;


                // str() picks one language, and the English text is appended after it; for every
                // language except English it also sits inside the localized string already.
                string 警告文 = 警告文substance.str() + "\r\n" + 文＿English;
                if (MessageBox.Show(警告文, "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    solridor_publickey_URL.IsEnabled = true;

                }

            }


            /// <summary>
            /// Locks the URL box without a prompt.
            /// </summary>
            private static void solridor_publickey_unchecked(object sender, EventArgs e)
            {
                solridor_publickey_URL.IsEnabled = false;

            }
            /// <summary>
            /// Reacts only when the text is an existing folder and not a file. A cancelled picker
            /// returns null and leaves the text unchanged.
            /// </summary>
            private static void solridor_privatekey_Input_TextChanged(object sender, EventArgs e)
            {
                string 秘密鍵テキスト = solridor_privatekey_Input.Text;

                if (!File.Exists(秘密鍵テキスト) && Directory.Exists(秘密鍵テキスト))
                {
                    List<string> 秘密鍵ファイル
                        = WPF_GENERIC.STRING.SelectFiles("ミナモの秘密鍵を選択してください", 秘密鍵テキスト, true, null);
                    if (秘密鍵ファイル == null) return;
                    秘密鍵テキスト = string.Join("\r\n", 秘密鍵ファイル.ToArray());
                    solridor_privatekey_Input.Text = 秘密鍵テキスト;
                }
            }
            ///////// 関数一覧
            ///
            public static class ORDERCODE
            {
                /// <summary>
                /// Two-way order-code codec selected by TOordercode. Encoding packs
                /// A_user_publickey and A_pcid through ordercodeA with the public key and wraps the
                /// result as star, cipher, sep, A, sep, star. Decoding unwraps that shape and
                /// routes layout "A" back to ordercodeA with the private key. Any exception returns
                /// false.
                /// </summary>
                public static bool ordercode(
                    bool TOordercode,
                    string solridor_publickey,
                    string solridor_privatekey,
                    ref string A_user_publickey,
                    ref string A_pcid,
                    ref string B_ordercode
                    )
                {
                    try
                    {
                        char 区切り;

                        if (TOordercode)
                        {
                            string A;
                            string 秘密鍵復号文;

                            // The layout tag is fixed to "A"; it is stored in the code so the
                            // decoder can choose the matching unpacker.
                            A = "A";

                            秘密鍵復号文 = "";
                            if (A.Equals("A"))
                            {
                                if (ordercodeA(
                                    TOordercode, solridor_publickey, "", ref A_user_publickey, ref A_pcid, ref 秘密鍵復号文) == false)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }

                            // The separator is a character absent from the ciphertext. For cipher
                            // X and separator '|', the code is ★X|A|★.
                            区切り = SOLRIDOR_NETstandard.GENERIC.STRING.notHASstring(秘密鍵復号文);
                            string 分割文字 = 区切り.ToString();
                            秘密鍵復号文 = "★" + 秘密鍵復号文 + 分割文字 + A + 分割文字 + "★";
                            B_ordercode = 秘密鍵復号文;
                            return true;
                        }
                        else
                        {
                            string 復号文;

                            // Rejects anything not starting and ending with a star; a null or
                            // empty code also ends here, through the check or the catch.
                            if (B_ordercode == null ||
                                B_ordercode.Substring(0, 1).Equals("★") == false ||
                                B_ordercode.Substring(B_ordercode.Length - 1).Equals("★") == false)
                            {
                                return false;
                            }
                            復号文 = B_ordercode.Substring(1);
                            復号文 = 復号文.Substring(0, 復号文.Length - 1);

                            // From ★X|A|★, stripping the stars leaves X|A|. The last character
                            // gives the separator, and splitting X|A yields X and A.
                            string[] 復号文_splitted = 復号文.Substring(0, 復号文.Length - 1).Split(復号文.Substring(復号文.Length - 1).ToCharArray());


                            復号文 = 復号文_splitted[0];
                            if (復号文_splitted[1].Equals("A"))
                            {

                                return ordercodeA(
                                    TOordercode, "", solridor_privatekey, ref A_user_publickey, ref A_pcid, ref 復号文);
                            }
                            return false;
                        }
                    }
                    catch
                    {

                        return false;
                    }
                }
                //A:3つのパラメータ
                private static bool ordercodeA(
                    bool TOordercode,
                    string solridor_publickey,
                    string solridor_privatekey,
                    ref string A_user_publickey,
                    ref string A_pcid,
                    ref string B_ordercode
                    )
                {
                    // Packs or unpacks the two values. easy supplies candidate names for the
                    // public-key slot and complex for the PC-id slot; a random name from each
                    // becomes a dictionary key, so the slot names vary between codes. The decoder
                    // recognises the value by which list its name belongs to.
                    List<string> easy;
                    List<string> complex;
                    easy = new List<string>(new string[] { "r:;sｘｇ；", "。ぉ３；ｑｍ「ｖ", "ｐ２おq3；l：dtx、", "w；」lgp＠；klp3rgjｐｌ;　", "いｐくぉいｋｍ", "ｘふぉｐｗ", "みぽｇｆｗ", "じょwakjrhyid", "ghbslulrej;cg", "jitenぐｈｇ；", "４３；ｇｍ；４」「" });
                    complex = new List<string>(new string[] { "wkunhqsflno", "pfmzxpo3qifwp@q", "ifmop1: wonmfx,zjc:o    q;x", "fj:ow4mgcj", "poxewgv;", "wgxkmqw;lxewig", ":opqw", "4icgmxq3:f", "xn" });


                    // Removes from complex any name also in easy, restarting the scan after each
                    // removal. The lists are then disjoint, so the two random picks can never
                    // collide and overwrite one dictionary entry.
                    int idx = 0;
                    while (idx <= complex.Count - 1)
                    {
                        if (easy.Contains(complex[idx]))
                        {
                            complex.RemoveAt(idx);
                            idx = 0;
                        }
                        else
                        {
                            idx++;
                        }
                    }



                    try
                    {
                        if (TOordercode)
                        {
                            
                            Dictionary<string, string> EasyComplex;
                            EasyComplex = new Dictionary<string, string>();

                            // Shuffling with fresh GUIDs picks a random name from each list for
                            // this code.
                            easy = easy.OrderBy(i => Guid.NewGuid()).ToList();
                            EasyComplex[easy[0]] = A_user_publickey;
                            complex = complex.OrderBy(i => Guid.NewGuid()).ToList();
                            EasyComplex[complex[0]] = A_pcid;




                            string 秘密鍵復号文;
                            秘密鍵復号文 = "";
                            string[] 秘密鍵復号文key;
                            string[] 秘密鍵復号文value;
                            // Values are looked up through the same key array, so key i and value
                            // i stay paired whatever order the dictionary enumerates in.
                            秘密鍵復号文key = EasyComplex.Keys.ToArray();
                            秘密鍵復号文value = new string[秘密鍵復号文key.Length];
                            for (int i = 0; i <= 秘密鍵復号文key.Length - 1; i++)
                            {
                                秘密鍵復号文value[i] = EasyComplex[秘密鍵復号文key[i]];
                            }

                            char 区切り;
                            区切り = SOLRIDOR_NETstandard.GENERIC.STRING.notHASstring(string.Join("", 秘密鍵復号文key));
                            string 分割文字 = 区切り.ToString();
                            // Each list is prefixed by its own separator, chosen to be absent from
                            // the joined items, giving for example |k1|k2.
                            string KeyStatum = 分割文字 + string.Join(分割文字, 秘密鍵復号文key);
                            区切り = SOLRIDOR_NETstandard.GENERIC.STRING.notHASstring(string.Join("", 秘密鍵復号文value));
                            分割文字 = 区切り.ToString();
                            string ValueStatum = 分割文字 + string.Join(分割文字, 秘密鍵復号文value);


                            区切り = SOLRIDOR_NETstandard.GENERIC.STRING.notHASstring(string.Join("", new string[] { KeyStatum, ValueStatum }));
                            分割文字 = 区切り.ToString();
                            // Wrapped with a third separator absent from both parts: with '#'
                            // outside, the packed text reads #|k1|k2#/v1/v2.
                            秘密鍵復号文 = 分割文字 + string.Join(分割文字, new string[] { KeyStatum, ValueStatum });

                            // Encrypted with the supplied public key; an empty result is treated
                            // as failure.
                            string 注文コードtmp = WPF_GENERIC.STRING.RSA.Encrypt(solridor_publickey, 秘密鍵復号文, "");
                            if (注文コードtmp == null || 注文コードtmp.Equals(""))
                            {
                                return false;
                            }

                            B_ordercode = 注文コードtmp ?? "";
                            return true;
                        }
                        else
                        {
                            string 注文コードtmp;
                            注文コードtmp = B_ordercode;

                            string Hmoji;
                            // An empty or failed decryption returns false before any parsing.
                            Hmoji = WPF_GENERIC.STRING.RSA.Decrypt(注文コードtmp, solridor_privatekey, "");
                            if(Hmoji==null||Hmoji.Equals(""))
                            {
                                return false;
                            }


                            Dictionary<string, string> HmojiDic = new Dictionary<string, string>();

                            string consider;
                            string[] tmp;
                            string[] key;
                            string[] Value;
                            // Reverses the packing: the first character splits the two halves, and
                            // each half's first character splits its items.
                            consider = Hmoji.Substring(0, 1);
                            tmp = Hmoji.Substring(1).Split(consider.ToCharArray());
                            consider = tmp[0].Substring(0, 1);
                            key = tmp[0].Substring(1).Split(consider.ToCharArray());
                            consider = tmp[1].Substring(0, 1);
                            Value = tmp[1].Substring(1).Split(consider.ToCharArray());

                            // Keys and values are paired by position; the two lists come from the
                            // same encoder and have the same length.
                            for (int i = 0; i <= key.Length - 1; i++)
                            {
                                HmojiDic[key[i]] = Value[i];
                            }

                            // The first easy name present supplies the public key, and the first
                            // complex name present supplies the PC id.
                            for (int i = 0; i <= easy.Count - 1; i++)
                            {
                                if (HmojiDic.ContainsKey(easy[i]))
                                {
                                    A_user_publickey = HmojiDic[easy[i]];
                                    break;
                                }
                            }
                            for (int i = 0; i <= complex.Count - 1; i++)
                            {
                                if (HmojiDic.ContainsKey(complex[i]))
                                {
                                    A_pcid = HmojiDic[complex[i]];
                                    break;
                                }
                            }

                            // Returns true even when neither name was found, leaving the ref
                            // values as they came in; CreateLicensekey_Button_Click detects this
                            // through an empty PC id.
                            return true;
                        }
                    }
                    catch
                    {

                        return false;
                    }
                }
            }
            /// <summary>
            /// License-key codec, shaped like ORDERCODE but encrypted to the user's public key and
            /// carrying dates and a day count as well.
            /// </summary>
            public static class LICENCEKEY
            {
                /// <summary>
                /// Encoding packs the fields with licensekeyA, appends sep, A, sep, encrypts with
                /// A_user_publickey and wraps in stars. Decoding strips the first and last
                /// characters, decrypts with user_privatekey, splits off the layout tag and unpacks
                /// "A" into the ref parameters. Any exception returns false.
                /// </summary>
                public static bool licensekey(
                    bool TOlicensekey,
                    string user_privatekey,
                    ref string A_user_publickey,
                    ref string A_pcid,
                    ref DateTime A_startday,
                    ref DateTime A_goalday,
                    ref int A_usedays,
                    ref string B_licencekey
                    )
                {
                    try
                    {
                        string 復号文;

                        if (TOlicensekey)
                        {
                            string A;
                            A = "A";

                            復号文 = "";
                            if (A.Equals("A"))
                            {
                                if (licensekeyA(
                                    TOlicensekey, ref A_user_publickey, ref A_pcid, ref A_startday, ref A_goalday, ref A_usedays, ref 復号文) == false)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                            char 区切り;
                            区切り = SOLRIDOR_NETstandard.GENERIC.STRING.notHASstring(復号文);
                            string 分割文字 = 区切り.ToString();
                            // For payload P and separator '~' this produces P~A~, which the
                            // decoder splits back into P and A.
                            復号文 = 復号文 + 分割文字 + A + 分割文字;

                            string B_licencekey_tmp;
                            B_licencekey_tmp = WPF_GENERIC.STRING.RSA.Encrypt(A_user_publickey, 復号文, "");
                            if (B_licencekey_tmp == null || B_licencekey_tmp.Equals(""))
                            {
                                return false;
                            }
                            B_licencekey = "★" + B_licencekey_tmp + "★";
                            return true;
                        }
                        else
                        {

                            string 復号文tmp;
                            // Removes the stars by position without checking that they are stars.
                            B_licencekey = B_licencekey.Substring(1);
                            B_licencekey = B_licencekey.Substring(0, B_licencekey.Length - 1);
                            復号文tmp = WPF_GENERIC.STRING.RSA.Decrypt(B_licencekey, user_privatekey, "");
                            if (復号文tmp == null || 復号文tmp.Equals(""))
                            {
                                return false;
                            }

                            string 復号文_tmp_A;
                            string 復号文_tmp_B;
                            string[] A_B;
                            // The last character is the separator added at encoding; the payload's
                            // own trailing separator differs because notHASstring chose one absent
                            // from it.
                            string 区切り文字 = 復号文tmp.Substring(復号文tmp.Length - 1);
                            A_B = 復号文tmp.Substring(0, 復号文tmp.Length - 1).Split(区切り文字.ToCharArray());

                            復号文_tmp_A = A_B[0];
                            復号文_tmp_B = A_B[1];

                            // Only layout "A" is understood; any other tag fails.
                            if (復号文_tmp_B.Equals("A"))
                            {
                                if (licensekeyA(
                                    TOlicensekey, ref A_user_publickey, ref A_pcid, ref A_startday, ref A_goalday, ref A_usedays, ref 復号文_tmp_A) == false)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                            return true;
                        }
                    }
                    catch
                    {

                        return false;
                    }
                }
                //A:パラメータ構成A
                private static bool licensekeyA(
                    bool TOlicensekey,
                    ref string A_user_publickey,
                    ref string A_pcid,
                    ref DateTime A_startday,
                    ref DateTime A_goalday,
                    ref int A_usedays,
                    ref string B_licencekey
                    )
                {
                    // Packs or unpacks the license fields in a fixed ten-slot layout. Each date is
                    // stored as a base year plus a seconds offset, where the base is moved up to
                    // 50 years either way at random, so the stored numbers differ between keys for
                    // the same dates.
                    try
                    {

                        if (TOlicensekey)
                        {
                            // Offsets run from -50 to 50 years inclusive, 101 values, shuffled by
                            // GUIDs before each pick.
                            List<int> rundam = new List<int>();
                            for (int i = -50; i <= 50; i++)
                            {
                                rundam.Add(i);
                            }
                            rundam = rundam.OrderBy(i => Guid.NewGuid()).ToList();
                            // Example: start 2024-04-01 00:00:00 with offset -2 gives base
                            // 2022-01-01, and 821 days later is 70,934,400 seconds. Within ±50
                            // years the offset stays below int.MaxValue seconds, about 68 years,
                            // so the cast fits.
                            DateTime A_Dtime_start = new DateTime(A_startday.Year, 1, 1, 0, 0, 0).AddYears(rundam[0]);
                            int Startday_split = (int)(A_startday - A_Dtime_start).TotalSeconds;
                            rundam = rundam.OrderBy(i => Guid.NewGuid()).ToList();
                            DateTime A_Dtime_goal = new DateTime(A_goalday.Year, 1, 1, 0, 0, 0).AddYears(rundam[0]);
                            int Goalday_split = (int)(A_goalday - A_Dtime_goal).TotalSeconds;
                            // Days are stored as int.MaxValue minus the value; 30 days becomes
                            // 2147483617, and the decoder subtracts again.
                            int Usedays復活値 = int.MaxValue - A_usedays;
                            string[] file;
                            // Slots 0 and 4 stay null and join as empty text. The layout is 1
                            // start seconds, 2 goal seconds, 3 and 6 PC-id halves, 5 public key, 7
                            // encoded days, 8 goal base year and 9 start base year.
                            file = new string[10];
                            file[9] = A_Dtime_start.Year.ToString();
                            file[1] = Startday_split.ToString();
                            file[8] = A_Dtime_goal.Year.ToString();
                            file[2] = Goalday_split.ToString();
                            file[7] = Usedays復活値.ToString();
                            // For a 7-character PC id, slot 3 takes the first 3 characters and
                            // slot 6 the remaining 4.
                            file[3] = A_pcid.Substring(0, A_pcid.Length / 2);
                            file[6] = A_pcid.Substring(file[3].Length);
                            file[5] = A_user_publickey;
                            char 区切り;
                            区切り = SOLRIDOR_NETstandard.GENERIC.STRING.notHASstring(string.Join("", file));
                            string 分割文字 = 区切り.ToString();
                            // The trailing separator lets the decoder read it from the last
                            // character.
                            string 意味不明な文 = string.Join(分割文字, file) + 分割文字;

                            B_licencekey = 意味不明な文;
                            return true;
                        }
                        else
                        {
                            // Dropping the trailing separator before splitting restores exactly
                            // the ten slots.
                            string 区切り文字 = B_licencekey.Substring(B_licencekey.Length - 1);
                            string[] file = B_licencekey.Substring(0, B_licencekey.Length - 1).Split(区切り文字.ToCharArray());
                            int Usedays = SOLRIDOR_NETstandard.GENERIC.INTEGER.strTOint(file[7], int.MinValue);
                            if (Usedays == int.MinValue)
                            {
                                return false;
                            }
                            // An unparsable day field fails earlier; this restores the original
                            // count.
                            Usedays = int.MaxValue - Usedays;
                            // Base year plus seconds; a positive year offset at encoding makes the
                            // seconds negative, and adding that TimeSpan still lands on the
                            // original moment.
                            DateTime stday = new DateTime(SOLRIDOR_NETstandard.GENERIC.INTEGER.strTOint(file[9], int.MinValue), 1, 1, 0, 0, 0);
                            stday = stday + new TimeSpan(0, 0, (int)SOLRIDOR_NETstandard.GENERIC.DOUBLE.strTOdbl(file[1], double.NaN));

                            DateTime gday = new DateTime(SOLRIDOR_NETstandard.GENERIC.INTEGER.strTOint(file[8], int.MinValue), 1, 1, 0, 0, 0);
                            gday = gday + new TimeSpan(0, 0, (int)SOLRIDOR_NETstandard.GENERIC.DOUBLE.strTOdbl(file[2], double.NaN));

                            A_startday = stday;
                            A_goalday = gday;
                            A_user_publickey = file[5];
                            // Joining the two halves restores the PC id used for the machine
                            // check.
                            A_pcid = file[3] + file[6];
                            A_usedays = Usedays;

                            return true;
                        }
                    }
                    catch
                    {

                        return false;
                    }
                }
            }
        }



        /// <summary>
        /// Holds the OS- and registry-gated installer prompt.
        /// </summary>
        public static class BOOL
        {
            /// <summary>
            /// Shows the message_E_START dialog and, if it is accepted, silently launches
            /// ESTARTsetup_common.exe from the entry assembly's folder. Returns false without a
            /// dialog when the OS caption matches none of the four names or either CLSID is
            /// registered, and true once the dialog has been shown.
            /// </summary>
            public static bool E_START()
            {
                bool 返り値 = false;
                try
                {
                    ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
                    ManagementObjectCollection moc = mc.GetInstances();

                    string strOSName = "";
                    foreach (ManagementObject mo in moc)
                    {
                        strOSName = mo["Caption"].ToString();
                        break;
                    }
                    // Only the first WMI result is read. If WMI itself throws, the empty catch
                    // lets the method carry on as though the OS matched.
                    if (strOSName.IndexOf("Windows 7") == -1 && strOSName.IndexOf("Windows7") == -1 && strOSName.IndexOf("Windows 10") == -1 &&
                        strOSName.IndexOf("Windows10") == -1)
                    {
                        return 返り値;
                    }
                }
                catch
                {

                }
                try
                {
                    // A registry read failure is swallowed as well, so the dialog is then still
                    // shown.
                    List<string> CLSIDkeyList = Registry.ClassesRoot.OpenSubKey("CLSID", false).GetSubKeyNames().ToList();
                    if (CLSIDkeyList.Contains("{B83FC273-3522-4CC6-92EC-75CC86678DA4}")
                        || CLSIDkeyList.Contains("{2ACECADE-0BC7-4c6f-95CF-A221CC161B52}"))
                    {
                        return 返り値;
                    }
                }
                catch
                {

                }

                // TopMost and centred so the WinForms dialog is not hidden behind the WPF window.
                var answerForm = new message_E_START() { TopMost = true, StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen };
                answerForm.ShowDialog();

                bool tyakusyu = answerForm.answer;
                // Set before the answer is checked, so a declined dialog still returns true.
                返り値 = true;

                if (tyakusyu == false)
                {
                    return 返り値;
                }
                try
                {
                    string 着手アドレス = Assembly.GetEntryAssembly().Location;
                    // A launch failure is reported in a message box and does not change the
                    // result.
                    Process.Start(Path.Combine(Path.GetDirectoryName(着手アドレス), "ESTARTsetup_common.exe"), "/S PARTNER_ID PARTNER_ID__soft");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);


                }

                return 返り値;

            }
        }
        /// <summary>
        /// Holds prompts, the quiz, file writing and graph drawing.
        /// </summary>
        public static class VOID
        {
            /// <summary>
            /// On a Windows 10 caption, asks whether to open uwpurl and starts it with the shell on
            /// Yes. A WMI failure falls through to the prompt, and a failure to open the address is
            /// ignored.
            /// </summary>
            public static void UWP_induction(string uwpurl)
            {
                try
                {
                    ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
                    ManagementObjectCollection moc = mc.GetInstances();

                    string strOSName = "";
                    foreach (ManagementObject mo in moc)
                    {
                        strOSName = mo["Caption"].ToString();
                        break;
                    }
                    if (strOSName.IndexOf("Windows 10") == -1 && strOSName.IndexOf("Windows10") == -1)
                    {
                        return;
                    }
                }
                catch
                {

                }
                if (MessageBox.Show(
                    "お客様がご使用のOSはWindows 10であることが検出されました。\r\nWindows 10の場合、Windows 10用本ソフトウェアの利用をおすすめいたします。\r\n本ソフトウェアのWindows 10版をダウンロードしますか？（ダウンロードサイトへ移動します）"
                    , "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    try
                    {
                        Process.Start(uwpurl);
                    }
                    catch
                    {

                    }

                }
            }
            /// <summary>
            /// When either of the two CLSID keys is missing and the OS version is between 6.1 and
            /// 10, shows an introduction and then two Yes/No prompts. One opens the terms page, the
            /// other runs jword2setup_common.exe from the entry assembly's folder with silent
            /// arguments.
            /// </summary>
            public static void JWord_plugin()
            {
                var JWordplugin_1 = Registry.ClassesRoot.OpenSubKey(@"\CLSID\{B83FC273-3522-4CC6-92EC-75CC86678DA4}", true);
                var JWordplugin_2 = Registry.ClassesRoot.OpenSubKey(@"\CLSID\{2ACECADE-0BC7-4c6f-95CF-A221CC161B52}", true);
                if (JWordplugin_1 == null || JWordplugin_2 == null)
                {
                    OperatingSystem os = Environment.OSVersion;
                    if (os.Platform == PlatformID.Win32NT)
                    {
                        // Version as Major plus a tenth of Minor: 6.1 gives 6.1, 6.3 gives 6.3,
                        // and 10.0 gives 10.
                        decimal osversion = os.Version.Major;
                        osversion = osversion + 0.1m * os.Version.Minor;

                        if (6.1m <= osversion && osversion <= 10)
                        {
                            System.Windows.Forms.MessageBox.Show(
@"JWord は、特定のキーワードで目的の Web サイトに素早くアクセスするためのサービスです。
膨大なキーワードを登録しているため、会社や商品やサービスなどの名前をそのまま入力すれば、該当する Web ページを直接表示します。
今回ご案内する JWord プラグインは、Internet Explorer のアドレスバーに入力したキーワードで JWord 検索を実行するためのプログラムです。

JWord プラグインをインストールして、キーワードによるダイレクトアクセスを体験してください。
インストールもアップデートも無料であり、ユーザー登録などの手続きも必要ありません。

JWord プラグインを利用したサービスの詳細は、以下のリンクを参照してください。
http://www.jword.jp/intro/

また、インストールする前には、必ず、以下の利用規約を参照してください。
http://www.jword.jp/install/agreement.htm"
                            , "");

                            if (MessageBoxResult.Yes == MessageBox.Show(
                                "JWord プラグインの利用規約(http://www.jword.jp/install/agreement.htm)を表示しますか？"
                                , "", MessageBoxButton.YesNo))
                            {
                                Process.Start("http://www.jword.jp/install/agreement.htm");
                            }
                            if (MessageBoxResult.Yes == MessageBox.Show(
                                "JWord プラグインをインストールしますか？"
                                , "", MessageBoxButton.YesNo))
                            {
                                Process.Start(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "jword2setup_common.exe"), "/S PARTNER_ID PARTNER_ID__soft");
                            }
                        }
                    }

                }

            }
            /// <summary>
            /// Blocks until the user answers one random arithmetic question correctly. A cancelled
            /// or non-numeric answer parses to int.MinValue, counts as wrong, and the loop asks
            /// again.
            /// </summary>
            public static void Quiz()
            {
                MessageBox.Show(
                "体験版では。本機能を使用するにあたり出題する問題に正解していただきます。1問正解で機能を使用できます。");
                bool 合否;
                do
                {
                    合否 = false;

                    int 問題を一定になるように = 0;
                    RNGCryptoServiceProvider RNGservice;
                    RNGservice = new RNGCryptoServiceProvider();
                    byte[] tmp_array = new byte[100];
                    RNGservice.GetBytes(tmp_array);
                    for (int i = 0; i <= tmp_array.Length - 1; i++)
                    {
                        問題を一定になるように += tmp_array[i];
                    }
                    // The sum of 100 random bytes is between 0 and 25500, so the remainder is 0 to
                    // 3 and Abs changes nothing. Values 2 and 3 fail without asking and just
                    // trigger another draw.
                    問題を一定になるように = Math.Abs(問題を一定になるように % 4);

                    int[] mono;
                    mono = new int[1000 + 0];
                    for (int i = 0; i <= mono.Length - 1; i++)
                    {
                        mono[i] = i;
                    }
                    //足し算
                    if (問題を一定になるように == 0)
                    {

                        mono = mono.OrderBy(i => Guid.NewGuid()).ToArray();
                        // The first and last of a shuffled 0..999 array give two different
                        // numbers, each reduced to its last digit: 537 becomes 547, and 547 % 10
                        // is 7.
                        int b_linj = mono[0] + 10;
                        int a_linj = mono[mono.Length - 1] + 10;
                        b_linj = b_linj % 10;
                        a_linj = a_linj % 10;

                        // Sums range from 0 to 18.
                        合否 = SOLRIDOR_NETstandard.GENERIC.INTEGER.strTOint(WPF_GENERIC.STRING.InputBox(b_linj + "+" + a_linj + "は、いくらか？", ""), int.MinValue) == b_linj + a_linj;

                    }
                    //引き算
                    else if (問題を一定になるように == 1)
                    {

                        mono = mono.OrderBy(i => Guid.NewGuid()).ToArray();
                        int a_linj = mono[0] + 10;
                        int b_linj = mono[mono.Length - 1] + 10;
                        a_linj = a_linj % 10;
                        b_linj = b_linj % 10;

                        // The expected answer can be negative: 3-8 expects -5.
                        合否 = SOLRIDOR_NETstandard.GENERIC.INTEGER.strTOint(WPF_GENERIC.STRING.InputBox(a_linj + "-" + b_linj + "は、いくらか？", ""), int.MinValue) == a_linj - b_linj;

                    }
                    else if (問題を一定になるように == 2)
                    {
                        合否 = false;

                    }
                    else if (問題を一定になるように == 3)
                    {
                        合否 = false;

                    }
                } while (合否 == false);

            }
            /// <summary>
            /// Overwrites any existing file and writes UTF-8.
            /// </summary>
            public static void textTOfile(string path, string text)
            {
                File.WriteAllText(path, text, Encoding.UTF8);
            }
            /// <summary>
            /// Redraws HSpanel as a horizontal bar chart, one label, bar and value per key in
            /// sorted key order. Negative data is shifted so the minimum becomes 0, and the shift
            /// is written back into the caller's dictionary. An empty dictionary just clears the
            /// panel.
            /// </summary>
            public static void dicTOgraph(Dictionary<string, double> HSdic, StackPanel HSpanel)
            {
                HSpanel.Children.Clear();

                List<string> diclist = HSdic.Keys.ToList();
                double max = double.MinValue;
                double min = double.MaxValue;
                //最大値を調べる
                for (int i = 0; i <= diclist.Count - 1; i++)
                {
                    max = Math.Max(max, HSdic[diclist[i]]);
                    min = Math.Min(min, HSdic[diclist[i]]);
                }

                //マイナスだった場合、maxにマイナスの値を足して０を始点とする値にし、
                //dicにもマイナスの値を足す
                for (int i = 0; i <= diclist.Count - 1 && min < 0; i++)
                {
                    // Example: values -5, 0 and 10 become 0, 5 and 15, and max becomes 15.
                    HSdic[diclist[i]] = HSdic[diclist[i]] + -1 * min;
                }
                if (min < 0)
                {
                    max = max + -1 * min;
                    min = min + -1 * min;
                }



                diclist.Sort();
                for (int i = 0; i <= diclist.Count - 1; i++)
                {
                    try
                    {
                        TextBlock days = new TextBlock();
                        days.Text = diclist[i];
                        HSpanel.Children.Add(days);

                        Grid grid = new Grid();
                        grid.Background = Brushes.Orange;
                        // The bar is 80% of the panel width, scaled by value over max. With Width
                        // 500, value 30 and max 60 that is 400 × 0.5 = 200.
                        double ratio = HSpanel.Width / 100 * 80.0f;
                        ratio = ratio * (HSdic[diclist[i]] / max);
                        grid.Width = ratio;
                        grid.Height = 10;

                        grid.HorizontalAlignment = HorizontalAlignment.Left;
                        Thickness th = new Thickness();
                        th.Left = 10;
                        grid.Margin = th;
                        HSpanel.Children.Add(grid);
                        TextBlock suuti = new TextBlock();
                        suuti.HorizontalAlignment = HorizontalAlignment.Right;
                        // Shows the shifted value, not the original one, when the data had
                        // negatives.
                        suuti.Text = HSdic[diclist[i]].ToString();
                        HSpanel.Children.Add(suuti);
                    }
                    catch
                    {

                    }
                }

            }
        }

        /////////
        public static class STRING
        {
            /// <summary>
            /// Returns the selected paths, or err on Cancel or on any exception; the callers in
            /// this class pass null for err.
            /// </summary>
            public static List<string> SelectFiles(string title, string defaultfolder, bool multiselect, List<string> err)
            {
                try
                {
                    OpenFileDialog dialog = new OpenFileDialog();
                    dialog.Title = title;
                    dialog.InitialDirectory = defaultfolder;
                    dialog.Multiselect = multiselect;


                    //ダイアログを表示する
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return err;
                    return dialog.FileNames.ToList();
                }
                catch
                {
                    return err;
                }
            }
            /// <summary>
            /// Ignores title and uses a fixed description. Returns err on Cancel or failure.
            /// </summary>
            public static string SelectFolder(string title, string defaultfolder, string err)
            {
                try
                {

                    //フォルダ参照ダイアログの作成
                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    dialog.Description = "フォルダを指定してください。";
                    //最初に選択するフォルダを指定する。RootFolder以下にあるフォルダである必要がある。
                    dialog.SelectedPath = defaultfolder;
                    //ユーザーが新しいフォルダを作成できるようにする。
                    //デフォルトはTrue。
                    dialog.ShowNewFolderButton = true;
                    //ダイアログを表示する
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return err;
                    }
                    return dialog.SelectedPath;
                }
                catch
                {
                    return err;
                }
            }
            public static string InputBox(string message, string defaultinput)
            {
                return Interaction.InputBox(message, "", defaultinput);
            }

            /// <summary>
            /// Reads the whole file with StreamReader's default encoding detection; any failure
            /// returns err and the reader is always disposed.
            /// </summary>
            public static string fileTOtext(string path, string err = "")
            {
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(path);
                    return sr.ReadToEnd();
                }
                catch
                {
                    return err;
                }
                finally
                {
                    if (sr != null) sr.Dispose();
                }
            }
            /// <summary>
            /// Downloads URL to a temporary .txt file, reads it through fileTOtext and deletes it.
            /// Errors are shown in a message box and err is returned, so callers see failure only
            /// as the err value.
            /// </summary>
            public static string download(string URL, string err)
            {
                try
                {
                    // The ".txt" is appended to the name GetTempFileName returns, so the download
                    // goes to a new path next to the file that call created.
                    string tmpfile = System.IO.Path.GetTempFileName() + ".txt";
                    using (WebClient wc = new WebClient())
                    {
                        try { wc.DownloadFile(URL, tmpfile); }
                        finally { wc.Dispose(); }
                    }
                    try
                    {
                        return fileTOtext(tmpfile, err);
                    }
                    finally
                    {
                        // The finally removes the downloaded copy even when reading it fails.
                        if (tmpfile != null && File.Exists(tmpfile))
                        {
                            System.IO.File.Delete(tmpfile);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return err;
                }
            }

            /// <summary>
            /// Hybrid encryption in text form. A random key encrypts the text with EncryptString,
            /// and RSA encrypts only that key, so text longer than one RSA block can be handled.
            /// </summary>
            public static class RSA
            {
                /// <summary>
                /// Slot positions in the packed output: encrypted text first, encrypted key second.
                /// </summary>
                private static int KEY = 1;
                private static int TEXT = 0;
                private static int COUNT = 2;

                /// <summary>
                /// Round trip on a fresh key container named after the current time; the container
                /// is deleted afterwards.
                /// </summary>
                public static void test(string text)
                {
                    string ContainerName = DateTime.Now.ToString();
                    string encryptedtext = Encrypt(CreateKey(ContainerName, true), text, "");
                    string privatekey = CreateKey(ContainerName, false);
                    Decrypt(encryptedtext, privatekey, "");
                    DeleteKeys(ContainerName);
                }

                //公開鍵と秘密鍵を作る
                public static string CreateKey(string ContainerName, bool ispublic)
                {
                    //RSACryptoServiceProviderオブジェクトの作成
                    RSACryptoServiceProvider csp =
                        new RSACryptoServiceProvider(
                             new CspParameters() { KeyContainerName = ContainerName });

                    // The container named by ContainerName holds a persisted key pair, so calls
                    // with the same name return the public and private halves of the same key.
                    if (ispublic)
                    {
                        return csp.ToXmlString(false); //パラメータを取得する
                    }
                    else
                    {

                        return csp.ToXmlString(true); //パラメータを取得する

                    }


                }
                //キーコンテナを削除する

                public static void DeleteKeys(string containerName)
                {
                    //キーコンテナを指定して、RSACryptoServiceProviderを作成する
                    //CspParametersオブジェクトの作成
                    CspParameters cp = new CspParameters();
                    cp.KeyContainerName = containerName;
                    RSACryptoServiceProvider csp =
                        new RSACryptoServiceProvider(cp);
                    //キーを削除する
                    csp.PersistKeyInCsp = false;
                    // With persistence switched off, Clear removes the named container's key.
                    csp.Clear();
                }

                /// <summary>
                /// 暗号化
                /// </summary>
                public static string Encrypt(string PublicKey, string HStext, string err)
                {
                    try
                    {
                        // Encrypt: its result is encryptedText, sep, encryptedKey, sep with a
                        // separator absent from both parts; any failure returns err.
                        RSACryptoServiceProvider csp = new RSACryptoServiceProvider();
                        // PKCS#1 v1.5 leaves room for key size / 8 - 11 bytes; with the default
                        // 1024-bit key that is 117.
                        int 暗号化が許される文字数 = csp.KeySize / 8 - 11;
                        string 共通鍵
                            = "";
                        // Eight-character passwords are appended until the key reaches the limit.
                        // At a 117 limit, the length goes 8, 16 and on to 120.
                        while (暗号化が許される文字数 > Encoding.UTF8.GetByteCount(共通鍵))
                        {
                            共通鍵 = 共通鍵 + Membership.GeneratePassword(8, 0);
                        }
                        // Then characters are trimmed until the byte count is below the limit, so
                        // 120 shrinks to 116.
                        while (Encoding.UTF8.GetByteCount(共通鍵) >= 暗号化が許される文字数)
                        {
                            共通鍵 = 共通鍵.Substring(0, 共通鍵.Length - 1);
                        }

                        string 暗号化された文章 = SOLRIDOR_NETstandard.GENERIC.STRING.EncryptString(HStext, 共通鍵);



                        string 暗号化された鍵 = "";
                        csp.FromXmlString(PublicKey);


                        string moji;
                        暗号化された鍵 = Convert.ToBase64String(
                            csp.Encrypt(Encoding.UTF8.GetBytes(共通鍵),
                            false));
                        string[] buhin = new string[COUNT];
                        buhin[KEY] = 暗号化された鍵;
                        buhin[TEXT] = 暗号化された文章;
                        char 区切り文字;
                        区切り文字 = SOLRIDOR_NETstandard.GENERIC.STRING.notHASstring(string.Join("", buhin));

                        // The trailing separator is what Decrypt reads from the last character.
                        moji = string.Join(区切り文字.ToString(), buhin) + 区切り文字.ToString();

                        return moji;
                    }
                    catch
                    {
                        return err;
                    }
                }
                //復号する
                public static string Decrypt(string HSmoji, string PrivateKey, string err)
                {
                    // Decrypt: splits at the last character, RSA-decrypts the Base64 key with
                    // PrivateKey and uses it to decrypt the text part; any failure, including a
                    // wrong key, returns err.
                    try
                    {
                        RSACryptoServiceProvider csp = new RSACryptoServiceProvider();
                        string 暗号化された文章;
                        string 暗号化された鍵;

                        string 区切り文字;
                        区切り文字 = HSmoji.Substring(HSmoji.Length - 1);

                        string[] tmp = HSmoji.Substring(0, HSmoji.Length - 1).Split(区切り文字.ToCharArray());
                        暗号化された文章 = tmp[TEXT];
                        暗号化された鍵 = tmp[KEY];

                        string 復号された文字列 = "";

                        csp.FromXmlString(PrivateKey);
                        byte[] 暗号化された鍵のバイト列 = System.Convert.FromBase64String(暗号化された鍵);
                        // false selects PKCS#1 v1.5 padding, matching Encrypt.
                        byte[] 復号された鍵のバイト列 = csp.Decrypt(暗号化された鍵のバイト列, false);
                        復号された文字列 = Encoding.UTF8.GetString(復号された鍵のバイト列);

                        string moji;
                        moji = SOLRIDOR_NETstandard.GENERIC.STRING.DecryptString(暗号化された文章, 復号された文字列);
                        return moji;
                    }
                    catch
                    {
                        return err;
                    }
                }
            }
        }
    }
}
