/*
 * Keeps the local message list. Messages are loaded from a JSON file in the app data folder,
 * merged with new ones from a server response, sorted, saved back, and shown in the list box
 * filtered by the startup language. MsgList is the data store and MsgContainer holds one
 * MsgControl for each shown message; a change to one is followed by a rebuild or matching removal
 * in the other, a save, and a recount of unread messages for the main window. Methods that may run
 * off the UI thread send their UI work through Dispatcher.Invoke. A delete mode, marked by the
 * visible all-check button, lets the user select and remove messages.
 */
using Newtonsoft.Json;
using MelbeTro.ControlElement;
using MelbeTro.CoreFiles;
using MelbeTro.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ValrevioWpfCommon;

namespace MelbeTro.Pages
{
    /// <summary>
    /// MessagePage.xaml 的交互逻辑
    /// </summary>
    public partial class MessagePage : Page
    {
        /// <summary>
        /// Holds messages of every language, in Sorts order after a merge; the view and the unread
        /// count filter this list by language rather than trimming it.
        /// </summary>
        private List<ValrevioMsgDetail> MsgList = new List<ValrevioMsgDetail>();

        public MessagePage()
        {
            this.InitializeComponent();
            // Registers this instance on TheApp so other code can reach the page.
            TheApp.TheMsgPage = this;
            // A hidden all-check button means normal mode, and bCheckMode reads exactly this
            // visibility.
            AllCheckBtn.Visibility = Visibility.Hidden;
            // Loading must come first because the rebuild and the recount both read MsgList; the
            // direct Imp call needs no dispatcher since the constructor runs on the UI thread.
            LoadListFromFile();
            UpdateMsgListImp();
            UpdateNotReadNumber();
        }

        public bool bCheckMode()
        {
            if (AllCheckBtn.Visibility == Visibility.Visible)
                return true;
            return false;
        }

        public void DeleteMsgItem(string msgID)
        {
            // Each loop stops right after its Remove, so neither collection is enumerated after it
            // changes; only the first entry with the ID is removed from each.
            foreach (var ctl in MsgContainer.Items)
            {
                MsgControl Msg = ctl as MsgControl;
                if (Msg.msgId.Equals(msgID))
                {
                    MsgContainer.Items.Remove(ctl);
                    break;
                }
            }

            foreach (var itemNode in MsgList)
            {
                if (itemNode.MessageID.Equals(msgID))
                {
                    MsgList.Remove(itemNode);
                    break;
                }
            }
            UpdateNotReadNumber();
            SaveMsgListData();
        }

        public void UpdateNotReadNumber()
        {
            string currentLanguage = TheApp.TheConfig.g_StartUpLanguage.ToString();
            int nCount = 0;
            foreach (var itemNode in MsgList)
            {
                // Only unread messages in the startup language count; e.g. three unread messages,
                // one of them in another language, give 2.
                if (!itemNode.bRead && itemNode.Language.Equals(currentLanguage))
                    nCount++;
            }
            TheApp.TheMainWindow.SetNotReadNumber(nCount);
        }

        ~MessagePage()
        {
        }

        public void QuerryHttpMsg()
        {
            // Only starts the request; this method merges nothing itself.
            TheApp.TheHttpClient.QuerryNewMsgList();
        }

        private void ShowAdvtismentDelegate(string strUrl)
        {
            // Invoke runs the browser calls on the page's dispatcher thread and waits for them to
            // finish.
            Dispatcher.Invoke(
               new Action(() =>
               {
                   TheApp.TheValrevioBrowser.NavigateTo(strUrl, "StrValrevioTital");
                   TheApp.TheValrevioBrowser.Show();
               }
               ));
        }

        private MsgItemDetail FindAdItem(List<MsgItemDetail> ItemList)
        {
            MsgItemDetail retAdItem = null;

            // Scans from the end, so the last type-1 item in the response wins; e.g. types 0,1,0,1
            // pick index 3.
            for (int i = ItemList.Count - 1; i >= 0; i--)
            {
                MsgItemDetail item = ItemList[i];
                if (item.messagetype == 1)
                {
                    retAdItem = item;
                    break;
                }
            }
            // The browser opens only when morelink contains "http", but the found item is returned
            // either way, so the merge can still mark it read.
            if (retAdItem != null && retAdItem.morelink.Contains("http"))
            {
                ShowAdvtismentDelegate(retAdItem.morelink);

            }
            return retAdItem;
        }

        public void MergeHttpMsglist(string strMsgList)
        {
            var msgListResponse = JsonConvert.DeserializeObject<MsgListResponse>(strMsgList);
            // A null result or a Count of 0 ends the merge with no save, rebuild or recount.
            if (msgListResponse == null)
                return;
            if (msgListResponse.Count == 0)
                return;

            MsgItemDetail AdItem = null;
            // The ad is looked up, and possibly opened, only when message popups are allowed in
            // settings; otherwise AdItem stays null and no new message is marked read in advance.
            if (TheApp.TheConfig.SettingData.bAllowMsgPopup == true)
                AdItem = FindAdItem(msgListResponse.messageList);

            foreach (var item in msgListResponse.messageList)
            {
                var messageID = item.messageid;
                bool bExist = false;
                // Messages are skipped by MessageID; because new messages join MsgList inside this
                // loop, an ID repeated in the same response is also added only once.
                foreach (var itemNode in MsgList)
                {
                    if (itemNode.MessageID.Equals(messageID))
                    {
                        bExist = true;
                        break;
                    }
                }
                if (bExist == false)
                {
                    var newMsg = new ValrevioMsgDetail();
                    //If exist Adversitment item,insert it into the message list,and set the read mark to true
                    if (AdItem != null && AdItem.messageid.Equals(item.messageid))
                    {
                        newMsg.bRead = true;
                    }
                    newMsg.SetDataFrom(item);
                    MsgList.Add(newMsg);
                }
            }
            // Sorting comes before saving and rebuilding so the file and the view share the new
            // order.
            SortmsgList();
            SaveMsgListData();
            UpdateMsgList();
            Dispatcher.Invoke(
              new Action(() =>
              {
                  UpdateNotReadNumber();
              }
              ));
        }

        /// <summary>
        /// Unparsable Sorts count as 0; e.g. "3","x","1" become x, 1, 3, and the reversed rebuild
        /// then shows 3 at the top.
        /// </summary>
        public void SortmsgList()
        {
            // Ordered by the server's sorts; equal or unreadable values keep their order.
            MsgList = MsgList.OrderBy(item => int.TryParse(item.Sorts, out int nSorts) ? nSorts : 0).ToList();
        }

        /// <summary>
        /// Entry point for callers off the UI thread: Invoke runs the rebuild on the page's
        /// dispatcher and blocks until it is done.
        /// </summary>
        public void UpdateMsgList()
        {
            Dispatcher.Invoke(
               new Action(() =>
               {
                   UpdateMsgListImp();
               }
               ));
        }

        public void UpdateMsgListImp()
        {
            // Rebuilds from scratch, so any current selection is lost; walking MsgList backwards
            // puts the highest Sorts at the top of the list box.
            MsgContainer.Items.Clear();
            for (int i = MsgList.Count - 1; i >= 0; i--)
            {
                var Item = MsgList[i];
                if (Item.Language.Equals(TheApp.TheConfig.g_StartUpLanguage.ToString()))
                {
                    var Control = new MsgControl();
                    Control.SetMsgData(Item);
                    MsgContainer.Items.Add(Control);
                }
            }
            CheckContainerEmpty();
        }

        private void CheckContainerEmpty()
        {
            // With no messages, the empty tip is shown and the delete and mark-all-read buttons
            // are hidden; callers that show those buttons must run this afterwards.
            if (MsgContainer.Items.Count > 0)
            {
                NoMessageTips.Visibility = Visibility.Hidden;
                SelectDeletBtn.Visibility = Visibility.Visible;
                AllMsgReadedBtn.Visibility = Visibility.Visible;
            }
            else
            {
                NoMessageTips.Visibility = Visibility.Visible;
                SelectDeletBtn.Visibility = Visibility.Hidden;
                AllMsgReadedBtn.Visibility = Visibility.Hidden;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Refreshes the unread count each time the page is loaded, not only at construction.
            UpdateNotReadNumber();
        }

        private string GetItemListDataFileName()
        {
            // The file name is appended directly to the returned directory string.
            return CommonFun.GetAppDataDir() + "ItemListData.dat";
        }
        /// <summary>
        /// On first run the file is missing; the exception is only logged and the empty list is
        /// kept. Disposing the reader also closes the stream, also when the content is unreadable.
        /// </summary>
        private void LoadListFromFile()
        {
            try
            {
                Stream stream = new FileStream(GetItemListDataFileName(), FileMode.Open, FileAccess.Read);
                using (StreamReader reader = new StreamReader(stream))
                {
                    // An empty file, as an interrupted save leaves, keeps the empty list.
                    MsgList = JsonConvert.DeserializeObject<List<ValrevioMsgDetail>>(reader.ReadToEnd()) ?? MsgList;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        public void SaveMsgListData()
        {
            try
            {
                // FileMode.Create replaces any existing file, so each save writes the full list,
                // all languages included.
                System.IO.Stream stream = new FileStream(GetItemListDataFileName(), FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(JsonConvert.SerializeObject(MsgList));
                // Close flushes the writer and closes the file; a failure is only written to the
                // console and the in-memory list is kept.
                writer.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The top button appears whenever the view is scrolled away from the top.
            if (e.VerticalOffset != 0)
                TopBtn.Visibility = Visibility.Visible;
            else
                TopBtn.Visibility = Visibility.Hidden;
        }
        private void OnTopBtnClicked(object sender, RoutedEventArgs e)
        {
            // The first item holds the highest Sorts because of the reversed rebuild; an empty
            // list is ignored.
            if (MsgContainer.Items.Count > 0)
                MsgContainer.ScrollIntoView(MsgContainer.Items.GetItemAt(0));
        }

        private void OnAllCheckClicked(object sender, RoutedEventArgs e)
        {
            // Selects or clears every item to match the all-check state; IsChecked is a bool?, so
            // null also clears them.
            if (AllCheckBtn.IsChecked == true)
            {
                foreach (var ctl in MsgContainer.Items)
                {
                    var Control = ctl as ListBoxItem;
                    Control.IsSelected = true;
                }
            }
            else
            {
                foreach (var ctl in MsgContainer.Items)
                {
                    var Control = ctl as ListBoxItem;
                    Control.IsSelected = false;
                }
            }
        }

        private bool bExistSelectedItem()
        {
            // Stops at the first selected item; an empty list gives false.
            bool bRet = false;
            foreach (var ctl in MsgContainer.Items)
            {
                var Control = ctl as ListBoxItem;
                if (Control.IsSelected)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }
        private void OnDeleteClicked(object sender, RoutedEventArgs e)
        {
            // Clears any selection left from normal clicks, so nothing is already selected when
            // delete mode starts.
            foreach (var ctl in MsgContainer.Items)
            {
                var Control = ctl as ListBoxItem;
                Control.IsSelected = false;
            }
            ShowDeleteMode(true);
        }
        private void OnCancleClicked(object sender, RoutedEventArgs e)
        {
            ShowDeleteMode(false);
        }
        /// <summary>
        /// Entering the mode leaves the confirm button alone, since OnSelectChanged shows it once
        /// something is selected; both paths uncheck the all-check button.
        /// </summary>
        private void ShowDeleteMode(bool bShow)
        {
            if (bShow)
            {
                ShowAllCheckBox(true);
                SelectDeletBtn.Visibility = Visibility.Hidden;
                AllMsgReadedBtn.Visibility = Visibility.Hidden;
                CancleDeleteBtn.Visibility = Visibility.Visible;
                AllCheckBtn.Visibility = Visibility.Visible;
            }
            else
            {
                ShowAllCheckBox(false);
                SelectDeletBtn.Visibility = Visibility.Visible;
                AllMsgReadedBtn.Visibility = Visibility.Visible;
                ComfirmDeleteBtn.Visibility = Visibility.Hidden;
                CancleDeleteBtn.Visibility = Visibility.Hidden;
                AllCheckBtn.Visibility = Visibility.Hidden;
            }
            AllCheckBtn.IsChecked = false;
        }

        private void OnComfirmDeleteClicked(object sender, RoutedEventArgs e)
        {
            if (bExistSelectedItem())
            {
                // Walks backwards because DeleteMsgItem removes from Items; e.g. with items 0-3
                // and 1 and 3 selected, removing 3 and then 1 leaves the lower indices valid.
                for (int i = MsgContainer.Items.Count - 1; i >= 0; i--)
                {
                    MsgControl control = MsgContainer.Items[i] as MsgControl;
                    if (control.IsSelected)
                    {
                        // Each call saves the file and recounts, once for every selected message.
                        DeleteMsgItem(control.msgId);
                    }
                }
                AllCheckBtn.IsChecked = false;
                string strTips = this.FindResource("StrMsgISDeleted") as string;
                TimerTipsWnd.ShowTips(strTips, 2);
            }

            // Leaving delete mode shows the delete buttons again, so CheckContainerEmpty must run
            // after it to hide them when every message was deleted.
            ShowDeleteMode(false);
            CheckContainerEmpty();
        }

        private void ShowAllCheckBox(bool bShow)
        {
            var showType = Visibility.Hidden;
            if (bShow)
                showType = Visibility.Visible;

            AllCheckBtn.Visibility = showType;
            foreach (var ctl in MsgContainer.Items)
            {
                var Control = ctl as MsgControl;
                Control.ShowCheck(bShow);
            }
        }
        private void OnAllReaded(object sender, RoutedEventArgs e)
        {
            // Hides the read marks on the shown controls, then marks the same language's entries
            // in MsgList so the change is kept by the save.
            foreach (var ctl in MsgContainer.Items)
            {
                var Control = ctl as MsgControl;
                Control.HideTheReadMark(true);
            }
            string CurLanguage = TheApp.TheConfig.g_StartUpLanguage.ToString();
            foreach (var itemNode in MsgList)
            {
                if (itemNode.Language.Equals(CurLanguage))
                    itemNode.bRead = true;
            }
            SaveMsgListData();
            UpdateNotReadNumber();
            string strTips = this.FindResource("StrMsgIsAllReaded") as string;
            TimerTipsWnd.ShowTips(strTips, 2);
        }

        private void OnSelectChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reacts only in delete mode, while the all-check button is visible.
            if (!bCheckMode())
                return;

            int selectNum = MsgContainer.SelectedItems.Count;
            int msgNum = MsgContainer.Items.Count;
            // msgNum > 0 keeps an empty list, where 0 equals 0, from checking the all-check
            // button.
            if (msgNum > 0 && selectNum == msgNum)
                AllCheckBtn.IsChecked = true;
            else
                AllCheckBtn.IsChecked = false;

            // Confirm delete is offered only while at least one message is selected.
            if (selectNum == 0)
                ComfirmDeleteBtn.Visibility = Visibility.Hidden;
            else
                ComfirmDeleteBtn.Visibility = Visibility.Visible;
        }
    }
}
