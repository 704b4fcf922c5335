// Markdown editor: the textarea itself edits the Markdown, reports each edit to OnContentChanged and
// shows a Value the page sets later through setValue.
// With autoSave, the draft is kept in localStorage for the page and restored into an empty editor.
const editors = new Map();

export function initialize(id, element, value, placeholder, dotNetRef, options) {
    const draftKey = 'markdown-editor-draft:' + location.pathname;
    element.value = value;
    element.placeholder = placeholder;
    const onInput = () => {
        if (options?.autoSave) {
            localStorage.setItem(draftKey, element.value);
        }
        dotNetRef.invokeMethodAsync('OnContentChanged', element.value);
    };
    element.addEventListener('input', onInput);
    editors.set(id, { element, onInput });
    if (options?.autoSave && !value && localStorage.getItem(draftKey)) {
        element.value = localStorage.getItem(draftKey);
        onInput();
    }
}

export function destroy(id) {
    const editor = editors.get(id);
    if (editor) {
        editor.element.removeEventListener('input', editor.onInput);
        editors.delete(id);
    }
}

export function setValue(id, value) {
    const editor = editors.get(id);
    if (editor) {
        editor.element.value = value;
    }
}
