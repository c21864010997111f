/*
 * Supplies the text and commands for the prompt about one existing file. The name, size and
 * modified-time strings are built on demand from a FileInfo for the duplicate path. Each button
 * command receives the dialog as its parameter, stores a DuplicateFileDialogResult on it based on
 * ApplyToAll, and then closes it.
 */
using System.IO;
using System.Windows.Input;
using Evvinor.MVVM;
using Evvinor.Locale.Resources;

namespace Evvinor.Plugin.DiscRipping
{
    public class DuplicateFileNameDialogVM : ViewModelBase
    {
        RelayCommand _YesButtonCommand;
        RelayCommand _NoButtonCommand;
        RelayCommand _CancelButtonCommand;

        FileInfo LocalFileInfo;
        RippingItem item;

        public DuplicateFileNameDialogVM (RippingItem item, string dupFileFullPath)
		{
            this.item = item;
            LocalFileInfo = new FileInfo(dupFileFullPath);
		}

        /// <summary>
        /// Unlike the two-argument constructor, this one sets IsOneItem; the other leaves it false.
        /// </summary>
        public DuplicateFileNameDialogVM(RippingItem item, string dupFileFullPath, bool isOneItem)
        {
            this.item = item;
            IsOneItem = isOneItem;
            LocalFileInfo = new FileInfo(dupFileFullPath);
        }

        

        public bool IsOneItem { get; set; }

        public string LocalFileName {
			get
			{
                // Res.MSG_AlreadyFile is a format string whose first placeholder receives the bare
                // file name without its folder.
                return string.Format(Res.MSG_AlreadyFile, LocalFileInfo.Name);
			}
		}

		public string LocalFileSize {
			get
			{
				// FileInfo.Length throws if the file no longer exists when the binding reads it.
				return FileSizeParser(LocalFileInfo.Length.ToString());
			}
		}

        public string LocalFileModifiedDate {
            get {
                return string.Format(Res.MSG_ModifyFile, LocalFileInfo.LastWriteTime.ToLongDateString(), LocalFileInfo.LastWriteTime.ToLongTimeString());
            }
        }

        /// <summary>
        /// Bound from the view. When true, Yes and No become AllYes and AllNo so the choice also
        /// covers later duplicates, while Cancel ignores it.
        /// </summary>
        public bool ApplyToAll { get; set; }

		/// <summary>
		/// Takes a byte count as text and picks the largest unit the value strictly exceeds, so
		/// 1536 gives "1.5 KB" while exactly 1024 stays "1024 B".
		/// </summary>
		private string FileSizeParser (string filesize) {
			float ff = float.Parse(filesize);
            const float block = 1024 * 1024;
            const float block2 = 1024;
            
            if ((ff / block) > 1)
            {
                return string.Format("{0:0.##} MB", (ff / block));
            }
            if ((ff / block2) > 1)
            {
                return string.Format("{0:0.##} KB", (ff / block2));
            }
            return string.Format("{0:0.##} B", ff);
        }

        public ICommand YesButtonCommand {
			get
			{
				// Created once and reused; its can-execute test always returns true, so the button
				// is never disabled.
				if (_YesButtonCommand == null) {
					_YesButtonCommand = new RelayCommand(YesButtonCommand_Execute, (canexecute) => {
						return true;
					});
				} return _YesButtonCommand;
			}
		}

		public void YesButtonCommand_Execute (object sender)
		{
			// The command parameter must be the dialog itself; any other value leaves the dialog
			// open and sets no result.
			DuplicateFileNameDialog dialog = sender as DuplicateFileNameDialog;
			if (dialog != null) {
                if (this.ApplyToAll)
                {
                    dialog.CustomResult = DuplicateFileDialogResult.AllYes;
                }
                else
                { 
				    dialog.CustomResult = DuplicateFileDialogResult.Yes;
                }
				dialog.Close();
			}
           
		}

        public ICommand NoButtonCommand
        {
			get
			{
				if (_NoButtonCommand == null) {
					_NoButtonCommand= new RelayCommand(NoButtonCommand_Execute, (canexecute) => {
						return true;
					});
				} return _NoButtonCommand;
			}
		}

		public void NoButtonCommand_Execute (object sender)
		{
			DuplicateFileNameDialog dialog = sender as DuplicateFileNameDialog;
			if (dialog != null) {
                if (this.ApplyToAll)
                {
                    dialog.CustomResult = DuplicateFileDialogResult.AllNo;
                }
                else
                {
				    dialog.CustomResult = DuplicateFileDialogResult.No;
                }
				dialog.Close();
			}
		}

        public ICommand CancelButtonCommand
        {
			get
			{
				if (_CancelButtonCommand == null) {
					_CancelButtonCommand = new RelayCommand(CancelButtonCommand_Execute, (canexecute) => {
						return true;
					});
				} return _CancelButtonCommand;
			}
		}

		public void CancelButtonCommand_Execute (object sender)
		{
			DuplicateFileNameDialog dialog = sender as DuplicateFileNameDialog;
			if (dialog != null) {
				dialog.CustomResult = DuplicateFileDialogResult.Cancel;
				dialog.Close();
			}
        }
    }
}
