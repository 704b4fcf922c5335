// Keyboard shortcuts: one keydown listener per registered id, calling OnKeyTriggered on a match.
const listeners = new Map();

export function register(id, options, dotNetRef) {
    unregister(id);
    const handler = event => {
        if (!options.enabled || event.key.toLowerCase() !== String(options.key).toLowerCase()) {
            return;
        }
        const modifiers = [[options.ctrl, event.ctrlKey], [options.alt, event.altKey], [options.shift, event.shiftKey]];
        const matches = options.exactModifiers
            ? modifiers.every(([wanted, pressed]) => !!wanted === pressed)
            : modifiers.every(([wanted, pressed]) => !wanted || pressed);
        if (matches) {
            event.preventDefault();
            dotNetRef.invokeMethodAsync('OnKeyTriggered');
        }
    };
    document.addEventListener('keydown', handler);
    listeners.set(id, handler);
}

export function unregister(id) {
    const handler = listeners.get(id);
    if (handler) {
        document.removeEventListener('keydown', handler);
        listeners.delete(id);
    }
}
