// Rich-text editor: a content-editable div that reports its HTML to OnContentChanged on each edit and
// shows a Value the page sets later through setValue.
const editors = new Map();

export function initialize(id, element, value, placeholder, dotNetRef) {
    element.contentEditable = 'true';
    element.innerHTML = value;
    element.dataset.placeholder = placeholder;
    const onInput = () => dotNetRef.invokeMethodAsync('OnContentChanged', element.innerHTML);
    element.addEventListener('input', onInput);
    editors.set(id, { element, onInput });
}

export function destroy(id) {
    const editor = editors.get(id);
    if (editor) {
        editor.element.removeEventListener('input', editor.onInput);
        editor.element.contentEditable = 'false';
        editors.delete(id);
    }
}

export function setValue(id, value) {
    const editor = editors.get(id);
    if (editor) {
        editor.element.innerHTML = value;
    }
}
