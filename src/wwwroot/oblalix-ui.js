// Global functions that the components call through IJSRuntime.

// Saves base64 data as a file download (AppComponentBasic.SaveAsFileAsync).
window.saveAsFile = function (fileName, base64) {
    const link = document.createElement('a');
    link.href = 'data:application/octet-stream;base64,' + base64;
    link.download = fileName;
    document.body.appendChild(link);
    link.click();
    link.remove();
};

// Copies text to the clipboard; resolves to true or false (CopyTextButton).
window.copyClipboard = async function (text) {
    try {
        await navigator.clipboard.writeText(text);
        return true;
    } catch {
        const area = document.createElement('textarea');
        area.value = text;
        document.body.appendChild(area);
        area.select();
        const copied = document.execCommand('copy');
        area.remove();
        return copied;
    }
};
