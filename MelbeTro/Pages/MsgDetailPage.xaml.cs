/*
 * Shows a message's detail content in a separate browser window that is tied to this page's grid
 * and the main window. NavigateTo only records the URL; OnLoaded builds the window, loads that URL
 * and shows it, and OnUnloaded disposes the browser and closes the window. MsgItemDetail and
 * MsgListResponse are plain field containers for message list data.
 */
using Newtonsoft.Json;
using MelbeTro.CoreFiles;
using MelbeTro.Dialogs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;

namespace MelbeTro.Pages
{
    public class MsgItemDetail
    {
        public int active;
        public string descs;
        public string imgurl;
        public string language;
        public string messagecode;
        public string messagecontent;
        public string messageend;
        public string messageid;
        public string messagename;
        public string messagestar;
        public int messagetype;
        public string morelink;
        public string sorts;
        public string status;
        public string title;
    }

    class MsgListResponse
    {
        public string responseCode;
        public int Count;
        public List<MsgItemDetail> messageList;
    }

    /// <summary>
    /// MsgDetailPage.xaml 的交互逻辑
    /// </summary>
    public partial class MsgDetailPage : Page
    {
        private ValrevioBrowserWnd browserWnd;
        private string contentUrl;
        public MsgDetailPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Navigation is deferred to OnLoaded, so this must be called before the page loads or the
        /// stored URL will be null there.
        /// </summary>
        public void NavigateTo(string strUrl)
        {
            contentUrl = strUrl;
        }

        private void GoBackClicked(object sender, RoutedEventArgs e)
        {
            TheApp.TheMainWindow.GoBackToMsgListPage();
            browserWnd.Hide();
        }

        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Assumes OnLoaded has already created browserWnd.
            browserWnd.theBrowser.Visibility = browserWnd.Visibility;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if(browserWnd != null)
            {
                // The browser control is disposed before its window closes; clearing the field
                // lets a later load create a fresh window and makes a repeated unload do nothing.
                browserWnd.theBrowser.Dispose();
                browserWnd.Close();
                browserWnd = null;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            browserWnd = new ValrevioBrowserWnd(MsgDetailGrid);
            browserWnd.SetParentWnd(TheApp.TheMainWindow);
            browserWnd.OnSizeLocationChanged();
            // The Uri constructor throws if contentUrl is null or not an absolute URI.
            browserWnd.theBrowser.Navigate(new System.Uri(contentUrl));
            browserWnd.Show();
        }
    }
}
