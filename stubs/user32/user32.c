/* Stand-in for Windows' User32.dll clipboard-viewer chain (SetClipboardViewer, ChangeClipboardChain), missing under Mono:
   built as libUser32.so beside Manga.exe, which Mono loads for [DllImport("User32.dll")].
   "user32.dll" (lower case, SendMessage) still goes to Mono's own libMonoSupportW. */

/* No clipboard-viewer chain here: there is no next viewer. */
int SetClipboardViewer(int hWndNewViewer)
{
    return 0;
}

/* Leaving the chain always succeeds. */
int ChangeClipboardChain(void *hWndRemove, void *hWndNewNext)
{
    return 1;
}
