/*
 * Holds posting-option switches and the nickname list that a WPF view binds to, and runs the
 * commands that edit that list. At construction the list is filled from ConstNICK.LIST_NICK.
 * Nicknames can then be added by hand, deleted after a yes/no prompt, or replaced wholesale by a
 * file import. All of these change only the in-memory NickList. The stored list is rewritten and
 * saved only when NickNameOk runs, so edits made without that call are not written back.
 */
using NCafePost.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace NCafePost.ViewModels
{
    public class OptionBoxViewModel : ObservableObject, IPageViewModel
    {
        /// <summary>
        /// Set by the constructor; no other member of this class reads it.
        /// </summary>
        MainWindowModel MainWindowModel;

        /// <summary>
        /// Fixed identifier required by IPageViewModel; it never changes.
        /// </summary>
        public string Name
        {
            get
            {
                return "OptionBoxViewModel";
            }
        }
        /// <summary>
        /// Each Work* and Is*Img property only stores its value and raises a change notification.
        /// Nothing in this class reads them, so their effect comes from whatever binds to or reads
        /// them.
        /// </summary>
        private bool _WorkTel;
        public bool WorkTel
        {
            get { return _WorkTel; }
            set
            {
                _WorkTel = value;
                OnPropertyChanged("WorkTel");
            }
        }
        private bool _WorkTethering;
        public bool WorkTethering
        {
            get { return _WorkTethering; }
            set
            {
                _WorkTethering = value;
                OnPropertyChanged("WorkTethering");
            }
        }
        private bool _WorkNodate;
        public bool WorkNodate
        {
            get { return _WorkNodate; }
            set
            {
                _WorkNodate = value;
                OnPropertyChanged("WorkNodate");
            }
        }
        private bool _WorkNTel;
        public bool WorkNTel
        {
            get { return _WorkNTel; }
            set
            {
                _WorkNTel = value;
                OnPropertyChanged("WorkNTel");
            }
        }
        private bool _WorkSTel;
        public bool WorkSTel
        {
            get { return _WorkSTel; }
            set
            {
                _WorkSTel = value;
                OnPropertyChanged("WorkSTel");
            }
        }
        private bool _WorkVisibleTel;
        public bool WorkVisibleTel
        {
            get { return _WorkVisibleTel; }
            set
            {
                _WorkVisibleTel = value;
                OnPropertyChanged("WorkVisibleTel");
            }
        }
        private bool _WorkChangeNick;
        public bool WorkChangeNick
        {
            get { return _WorkChangeNick; }
            set
            {
                _WorkChangeNick = value;
                OnPropertyChanged("WorkChangeNick");
            }
        }
        private bool _WorkWhile;
        public bool WorkWhile
        {
            get { return _WorkWhile; }
            set
            {
                _WorkWhile = value;
                OnPropertyChanged("WorkWhile");
            }
        }
        private bool _WorkDelete;
        public bool WorkDelete
        {
            get { return _WorkDelete; }
            set
            {
                _WorkDelete = value;
                OnPropertyChanged("WorkDelete");
            }
        }
        /// <summary>
        /// Kept as raw text; no parsing or range check happens here.
        /// </summary>
        private string _WorkDelNum;
        public string WorkDelNum
        {
            get { return _WorkDelNum; }
            set
            {
                _WorkDelNum = value;
                OnPropertyChanged("WorkDelNum");
            }
        }

        private bool _IsTopImg;
        public bool IsTopImg
        {
            get { return _IsTopImg; }
            set
            {
                _IsTopImg = value;
                OnPropertyChanged("IsTopImg");
            }
        }

        private bool _IsBottomImg;
        public bool IsBottomImg
        {
            get { return _IsBottomImg; }
            set
            {
                _IsBottomImg = value;
                OnPropertyChanged("IsBottomImg");
            }
        }

        /// <summary>
        /// Holds a visibility name as text, starting at "Hidden". NickView sets it to "Visible" and
        /// NickNameOk sets it back, so anything bound to it is shown only between those two calls.
        /// </summary>
        private string _NickVisible = "Hidden";
        public string NickVisible
        {
            get { return _NickVisible; }
            set
            {
                _NickVisible = value;
                RaisePropertyChanged("NickVisible");
            }
        }

        private string _NikName = string.Empty;
        public string NikName
        {
            get { return _NikName; }
            set
            {
                _NikName = value;
                RaisePropertyChanged("NikName");
            }
        }

        /// <summary>
        /// This is the working copy of the nicknames. The file import clears and refills this same
        /// instance instead of assigning a new collection.
        /// </summary>
        private ObservableCollection<NickInfo> _NickList = new ObservableCollection<NickInfo>();
        public ObservableCollection<NickInfo> NickList
        {
            get { return _NickList; }
            set
            {
                _NickList = value;
                OnPropertyChanged("NickList");
            }
        }

        /// <summary>
        /// Points at the nickname most recently added, by NikNameAdd or by the import. NikDel does
        /// not touch it, so it can still refer to an item that has been removed.
        /// </summary>
        NickInfo _NickStore;
        public NickInfo NickStore
        {
            get { return _NickStore; }
            set
            {
                _NickStore = value;
                RaisePropertyChanged("NickStore");
            }
        }

        /// <summary>
        /// Each command is created on first access and cached, so every binding gets the same
        /// instance. Only NikDelCommand forwards its command parameter; the others ignore it.
        /// </summary>
        private ICommand _SaveOptionCommand;
        public ICommand SaveOptionCommand
        {
            get
            {
                return _SaveOptionCommand ?? (_SaveOptionCommand = new RelayCommand(param => this.SaveOption()));
            }
        }
        private ICommand _NikNameAddCommand;
        public ICommand NikNameAddCommand
        {
            get
            {
                return _NikNameAddCommand ?? (_NikNameAddCommand = new RelayCommand(param => this.NikNameAdd()));
            }
        }
        private ICommand _NickNameOkCommand;
        public ICommand NickNameOkCommand
        {
            get
            {
                return _NickNameOkCommand ?? (_NickNameOkCommand = new RelayCommand(param => this.NickNameOk()));
            }
        }
        private ICommand _NickViewCommand;
        public ICommand NickViewCommand
        {
            get
            {
                return _NickViewCommand ?? (_NickViewCommand = new RelayCommand(param => this.NickView()));
            }
        }

        private ICommand _NikDelCommand;
        public ICommand NikDelCommand
        {
            get
            {
                return _NikDelCommand ?? (_NikDelCommand = new RelayCommand(param => this.NikDel(param)));
            }
        }

        private ICommand _AddNikFileCommand;
        public ICommand AddNikFileCommand
        {
            get
            {
                return _AddNikFileCommand ?? (_AddNikFileCommand = new RelayCommand(param => this.AddNikFile()));
            }
        }



        public OptionBoxViewModel(MainWindowModel main)
        {
            MainWindowModel = main;


            // Copies the stored names in their stored order, with no duplicate or length check,
            // unlike the add and import paths.
            foreach (string Txt in ConstNICK.LIST_NICK)
            {
                NickInfo i = new NickInfo();
                i.NikName = Txt;
                NickList.Add(i);
            }
        }
        public void SaveOption()
        {
        }

        public void NikNameAdd()
        {
            // Checks run in order: empty, then too short, then already present. A one-character
            // entry such as "a" stops at the length check. The input is not trimmed, so " ab"
            // counts as three characters and is accepted.
            if (NikName.Equals(string.Empty)) { Module_Main.ShowMessageBox(null, "닉네임을 입력해주세요.", null, null); return; }
            if (NikName.Length < 2) { Module_Main.ShowMessageBox(null, "닉네임은 두글자 이상이어야 됩니다.", null, null); return; }

            // string.Equals is ordinal and case-sensitive, so "Abc" and "abc" are both allowed.
            foreach (NickInfo nick in NickList)
            {
                if (nick.NikName.Equals(NikName))
                {
                    Module_Main.ShowMessageBox(null, "이미 동일한 닉네임이 있습니다. 다시확인해주세요.", null, null);
                    return;
                }
            }

            NickInfo item = new NickInfo();
            item.NikName = NikName;
            NickList.Add(item);
            // The new entry becomes the current item, and the input is cleared for the next name.
            NickStore = item;
            NikName = string.Empty;
        }

        public void NickView()
        {
            NickVisible = "Visible";
        }
        public void NickNameOk()
        {
            NickVisible = "Hidden";
            // The stored list is emptied and rebuilt from NickList in display order before
            // ConstNICK.Save is called. Save therefore sees exactly the current UI list, including
            // any deletions.
            ConstNICK.LIST_NICK.Clear();
            foreach (NickInfo item in NickList)
            {
                ConstNICK.LIST_NICK.Add(item.NikName);
            }
            ConstNICK.Save();
        }

        /// <summary>
        /// 닉네임 삭제
        /// </summary>
        public void NikDel(object p)
        {
            // The prompt's answer is read back from Module_Main.MessageBox after the call returns;
            // only a true value continues to the removal.
            Module_Main.ShowMessageBoxYesNo(null, "해당 항목을 삭제하시겠습니까?", null, null);
            if (!Module_Main.MessageBox)
                return;

            try
            {
                // When p is not a NickInfo, the cast yields null, nothing matches, and the list
                // stays as it was.
                var item = p as NickInfo;
                NickList.Remove(item);
            }
            catch (Exception)
            {
                Module_Main.ShowMessageBox(null, "해당 항목 삭제를 실패하였습니다.", null, null);
            }
        }

        public void AddNikFile()
        {
            // The second argument is the text shown if opening or reading the chosen file fails;
            // it describes the accepted layouts.
            UrlOpenFile(NickList, "파일이 열려있거나 파일형식이 맞지 않습니다.\r\n■텍스트파일(.txt)일 경우\r\n닉네임1\r\n닉네임2\r\n닉네임3\r\n■엑셀파일(.csv)일 경우\r\nA열이 닉네임 입니다.");
        }
        /// <summary>
        /// The NickList parameter hides the property of the same name; AddNikFile passes the
        /// property itself, so the bound list is what gets refilled.
        /// </summary>
        public void UrlOpenFile(ObservableCollection<NickInfo> NickList, string ExceptionString)
        {
            try
            {
                var Dialog = new System.Windows.Forms.OpenFileDialog();

                Dialog.Filter = "허용파일 (*.txt, *csv)|*.txt;*.csv";

                // Cancelling the dialog leaves the list untouched. On OK, the list is cleared
                // once the file has been read, so the file's names replace the current ones rather
                // than being appended, and a file that cannot be read leaves them as they were.
                if (Dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // In .NET Framework, Encoding.Default is the system's ANSI code page, so files
                    // are decoded with that code page.
                    var encode = Encoding.Default;
                    var fs = new FileStream(Dialog.FileName, FileMode.Open, FileAccess.Read);
                    var sr = new StreamReader(fs, encode);

                    string inData = "";
                    List<string> Data = new List<string>();
                    // Every line is read into Data first; the loop ends when ReadLine returns null
                    // at end of file.
                    while (inData != null)
                    {
                        inData = sr.ReadLine();
                        if (inData != null) Data.Add(inData);
                    }
                    sr.Close();
                    NickList.Clear();

                    List<string> Distinct = new List<string>();
                    foreach (string item in Data)
                    {
                        // A failure while handling one line is swallowed, and processing moves on
                        // to the next line.
                        try
                        {
                            // Only the text before the first comma is used, trimmed. For a CSV
                            // file this is column A; for a text file it is the whole line unless
                            // the line contains a comma. For example, "  kim ,3" yields "kim".
                            if (!item.Split(',')[0].Trim().Equals(string.Empty))
                            {
                                // Because NickList was just cleared, duplicates are checked only
                                // within this file, using the same case-sensitive comparison as
                                // the manual add.
                                if (Distinct.Contains(item.Split(',')[0].Trim()))
                                {
                                    continue;
                                }
                                else
                                {
                                    // Names shorter than two characters after trimming are
                                    // skipped; for example, "a,2" yields "a" and is dropped.
                                    if (item.Split(',')[0].Trim().Length < 2)
                                        continue;

                                    Distinct.Add(item.Split(',')[0].Trim());
                                    NickInfo i = new NickInfo();
                                    i.NikName = item.Split(',')[0].Trim();
                                    NickList.Add(i);
                                    // When the loop ends, this holds the last name accepted from
                                    // the file.
                                    NickStore = i;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
                // Reached when the dialog, opening the file or reading it throws, for example when
                // another program holds the file.
                MessageBox.Show(ExceptionString);
            }
        }
    }
}
