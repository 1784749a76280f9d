/*
 * Turns an editable ComboBox into a type-to-filter list. Keystrokes in the template's editable
 * TextBox become a filter string, and the items' default collection view is refreshed so only
 * items whose search text contains every typed word stay visible. The filter predicate is added to
 * a chain on the shared default view when the control loads or gets a new ItemsSource, and removed
 * when it unloads or the source changes, so several controls bound to one collection filter
 * together. Text box handlers are attached once the template exists, either right away or at the
 * next render. Closing the dropdown leaves filter mode and shows all items again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Data;
using System.Collections;
using System.Runtime.CompilerServices;
using SoldeTo.Common.Models;
using System.Collections.Generic;
using System;
using System.Linq;

namespace SoldeTo.MyControls
{
    public class FilterCombobox : ComboBox
    {
        /// <summary>
        /// Default view of the current ItemsSource; it is shared with every other binding to the
        /// same collection, so its Filter is chained rather than replaced.
        /// </summary>
        ICollectionView view;
        /// <summary>
        /// Null means not filtering: the box holds a chosen value, and the next click or keystroke
        /// starts a new filter. An empty string means filtering has started but matches every item.
        /// </summary>
        string filterText;
        TextBox editableTextBox;
        /// <summary>
        /// Set while TextBox_TextChanged rewrites the text itself, so the TextChanged raised by
        /// that write is ignored.
        /// </summary>
        bool IsTextChanging;
        /// <summary>
        /// Set when the template part was not yet available in OnItemsSourceChanged; OnRender then
        /// retries the attach.
        /// </summary>
        bool attachOnRender;

        // Cached reference to ItemsSource
        IEnumerable itemsSource;

        // Event hook tracking to prevent duplicates
        bool dropdownClosedHooked;
        /// <summary>
        /// Guards HookFilter and UnhookFilter so FilterItem sits in the view's chain at most once.
        /// </summary>
        bool filterHooked;

        // Cache of search strings per item
        private readonly ConditionalWeakTable<object, SearchHaystackData> haystackCache = new ConditionalWeakTable<object, SearchHaystackData>();

        /// <summary>
        /// Lowercased search text for one item, in its plain form and its RemoveDiacritics form;
        /// FilterItem accepts a word found in either.
        /// </summary>
        private sealed class SearchHaystackData
        {
            public string Raw { get; set; }
            public string WithoutDiacritics { get; set; }
        }

        // Holds every filter on a shared view so that an item is shown only when all of them accept it.
        private sealed class FilterChain
        {
            /// <summary>
            /// Multicast delegate of all attached predicates; null when none are attached, and then
            /// Evaluate accepts everything.
            /// </summary>
            public Predicate<object> Parts;

            /// <summary>
            /// Calls each predicate separately because invoking a multicast Predicate directly
            /// returns only the last one's result; All stops at the first rejection.
            /// </summary>
            public bool Evaluate(object item) => Parts == null || Parts.GetInvocationList().All(p => ((Predicate<object>)p)(item));
        }

        public FilterCombobox()
        {
            // Editable mode provides the PART_EditableTextBox the handlers use; built-in text
            // search is off so it does not autocomplete over the text typed as a filter.
            IsEditable = true;
            IsTextSearchEnabled = false;
            VerticalContentAlignment = VerticalAlignment.Center;
            this.StaysOpenOnEdit = true;
            // Loaded may fire more than once; filterHooked makes repeated calls add the predicate
            // only once.
            Loaded += (s, e) => HookFilter();
            Unloaded += (s, e) => UnhookFilter();
        }

        /// <summary>
        /// Moves the filter from the old source's view to the new one, then attaches the text box
        /// handlers.
        /// </summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // Cleanup from old ItemsSource
            if (view != null)
            {
                // Must run while view still points at the old view, or the predicate would stay in
                // that view's chain.
                UnhookFilter();
                view = null;
            }

            // Setup new ItemsSource
            itemsSource = newValue;
            if (newValue != null)
            {
                view = CollectionViewSource.GetDefaultView(newValue);
                if (view != null)
                {
                    HookFilter();
                }
            }

            // Hook dropdown closed event (only once)
            if (!dropdownClosedHooked)
            {
                // Subscribing on every source change would make the handler run several times per
                // close.
                this.DropDownClosed += FilterCombobox_DropDownClosed;
                dropdownClosedHooked = true;
            }

            // Attach textbox events immediately, fallback to OnRender
            try
            {
                // Throws when the template part is missing, which is how an unapplied template is
                // detected.
                AttachTextBoxEvents();
            }
            catch
            {
                // Template might not be ready yet, defer to OnRender
                attachOnRender = true;
            }

            base.OnItemsSourceChanged(oldValue, newValue);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Does work only on the first render after a deferred attach.
            if (attachOnRender)
            {
                // Setup filtering if not already done
                if (view == null && itemsSource != null)
                {
                    // Rebuilds the view from the cached source if the earlier setup did not
                    // produce one.
                    view = CollectionViewSource.GetDefaultView(itemsSource);
                    if (view != null)
                    {
                        HookFilter();
                    }
                }

                AttachTextBoxEvents();
                attachOnRender = false;
            }
        }

        /// <summary>
        /// No-op without a view or when the predicate is already in the chain.
        /// </summary>
        private void HookFilter()
        {
            if (view == null || filterHooked)
                return;

            // Reuses the chain already on the view, possibly put there by another FilterCombobox,
            // or wraps any existing plain filter as the first part of a new chain, so earlier
            // filters keep applying.
            var chain = view.Filter?.Target as FilterChain ?? new FilterChain { Parts = view.Filter };
            chain.Parts += FilterItem;
            // The chain is found again later through this delegate's Target.
            view.Filter = chain.Evaluate;
            filterHooked = true;
        }

        private void UnhookFilter()
        {
            if (view == null || !filterHooked)
                return;

            // Removes only this control's predicate; when the chain becomes empty, the view's
            // Filter is cleared so the view stops filtering.
            if (view.Filter?.Target is FilterChain chain)
            {
                chain.Parts -= FilterItem;
                view.Filter = chain.Parts == null ? null : (Predicate<object>)chain.Evaluate;
            }
            else
            {
                // A filter that is not a chain has FilterItem removed from it directly.
                view.Filter -= FilterItem;
            }
            filterHooked = false;
        }

        /// <summary>
        /// Moves the handlers to the template's editable text box; calling again for the same box
        /// does nothing, and a new box after a template change replaces the old one.
        /// </summary>
        private void AttachTextBoxEvents()
        {
            var newTextBox = this.GetTemplateChild("PART_EditableTextBox") as TextBox;

            if (newTextBox == null)
            {
                throw new InvalidOperationException("PART_EditableTextBox not found");
            }

            // Reattach only if template changed
            if (editableTextBox != null && editableTextBox != newTextBox)
            {
                UnhookTextBoxEvents(editableTextBox);
            }

            if (editableTextBox == newTextBox)
            {
                // Already attached to this textbox
                return;
            }

            // Configure textbox padding/alignment (only once per textbox)
            newTextBox.Padding = new Thickness(5, 0, 0, 0);
            newTextBox.VerticalAlignment = VerticalAlignment.Center;

            editableTextBox = newTextBox;
            HookTextBoxEvents(newTextBox);
        }

        private void HookTextBoxEvents(TextBox textBox)
        {
            textBox.PreviewTextInput += TextBox_PreviewTextInput;
            textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
            textBox.PreviewKeyUp += TextBox_PreviewKeyUp;
            textBox.TextChanged += TextBox_TextChanged;
            textBox.PreviewMouseLeftButtonDown += TextBox_PreviewMouseLeftButtonDown;
        }

        private void UnhookTextBoxEvents(TextBox textBox)
        {
            textBox.PreviewTextInput -= TextBox_PreviewTextInput;
            textBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
            textBox.PreviewKeyUp -= TextBox_PreviewKeyUp;
            textBox.TextChanged -= TextBox_TextChanged;
            textBox.PreviewMouseLeftButtonDown -= TextBox_PreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// A click while not filtering clears the shown value, starts an empty filter and opens the
        /// full list.
        /// </summary>
        private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (filterText == null)
            {
                editableTextBox.Text = string.Empty;
                filterText = "";
                this.IsDropDownOpen = true;
            }
        }

        private void FilterCombobox_DropDownClosed(object sender, EventArgs e)
        {
            // With filterText null, FilterItem accepts everything, so the refresh below shows all
            // items again.
            filterText = null;
            view?.Refresh();

            // For KeyValuePair<int, string> items, the box shows the pair's Value; other item
            // types leave Text unchanged here.
            if (SelectedItem is KeyValuePair<int, string> item)
            {
                Text = item.Value;
            }

            if (editableTextBox != null)
            {
                editableTextBox.SelectionStart = editableTextBox.Text.Length;
            }
        }

        /// <summary>
        /// Restores the full filter when the box shrinks to one character while the filter is
        /// longer; for example, with filterText "abc" and the box showing "c", the box becomes
        /// "abc" again with the caret at the end.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (filterText != null && !IsTextChanging)
            {
                // in partially closed state, a character on text box resets the text and the filterText appends its content
                // this addresses that
                if (editableTextBox.Text.Length == 1 && filterText.Length > 1)
                {
                    // Keeps the Text assignment below from re-entering this check.
                    IsTextChanging = true;
                    editableTextBox.Text = filterText;
                    editableTextBox.SelectionStart = editableTextBox.Text.Length;
                    IsTextChanging = false;
                }
            }
        }

        /// <summary>
        /// Marking Escape's key-up as handled stops the bubbling KeyUp for that key.
        /// </summary>
        private void TextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Preview events fire before the text box edits its text, so the filter is computed here
        /// from the current text and selection; the key is not marked handled, so the box still
        /// applies the edit.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textbox = (sender as TextBox);
            switch (e.Key)
            {
                // Example: text "abcd" with the caret at 1 and no selection gives "acd"; with the
                // caret at the end and no selection, filterText stays as it is.
                case Key.Delete:
                    if (filterText == null)
                    {
                        filterText = "";
                    }
                    else
                    {
                        if (textbox.SelectionLength > 0)
                        {
                            // delete selected text
                            filterText = textbox.Text.Substring(0, textbox.SelectionStart)
                                + textbox.Text.Substring(textbox.SelectionStart + textbox.SelectionLength);
                        }
                        else if (textbox.SelectionStart < textbox.Text.Length)
                        {
                            // delete character at caret
                            filterText = textbox.Text.Substring(0, textbox.SelectionStart)
                                + textbox.Text.Substring(textbox.SelectionStart + 1);
                        }
                    }

                    view?.Refresh();
                    this.IsDropDownOpen = true;
                    break;

                // Example: text "abcd" with the caret at 2 and no selection gives "acd"; with the
                // caret at 0, filterText stays as it is.
                case Key.Back:
                    if (filterText == null)
                    {
                        filterText = "";
                        // When not filtering, Backspace clears the shown value entirely instead of
                        // deleting one character.
                        textbox.Text = string.Empty;
                    }
                    else
                    {
                        if (textbox.SelectionLength > 0)
                        {
                            // delete selected text
                            filterText = textbox.Text.Substring(0, textbox.SelectionStart)
                                + textbox.Text.Substring(textbox.SelectionStart + textbox.SelectionLength);
                        }
                        else if (textbox.SelectionStart > 0)
                        {
                            // delete character before caret
                            filterText = textbox.Text.Substring(0, textbox.SelectionStart - 1)
                                + textbox.Text.Substring(textbox.SelectionStart);
                        }
                    }

                    view?.Refresh();
                    this.IsDropDownOpen = true;
                    break;

                case Key.Escape:
                    // clear filter text
                    filterText = "";
                    view?.Refresh();
                    this.IsDropDownOpen = false;
                    break;
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textbox = (sender as TextBox);

            // When not filtering, only the typed characters become the filter, not the old text in
            // the box.
            filterText = filterText == null ? e.Text : getComposedText(textbox.Text, textbox.SelectionStart, textbox.SelectionLength, e.Text);
            this.IsDropDownOpen = true;

            view?.Refresh();
        }

        /// <summary>
        /// Replaces the selected span with the input; for example, "abc" with start 1, length 1 and
        /// input "x" gives "axc". selectionStart + selectionLength must not exceed the text length.
        /// </summary>
        private string getComposedText(string text, int selectionStart, int selectionLength, string input)
        {
            return text.Substring(0, selectionStart) + input + text.Substring(selectionStart + selectionLength);
        }

        /// <summary>
        /// Null items are always hidden; a null or empty filter shows every other item.
        /// </summary>
        private bool FilterItem(object obj)
        {
            if (obj == null)
                return false;

            if (filterText == null || filterText.Length == 0)
                return true;

            var item = this.GetOrCreateHaystackData(obj);
            if (item == null || item.Raw == null)
                return false;

            // Every word of the filter must occur in the cached search strings
            foreach (var word in filterText.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                // Example: filter "ab  te" splits into "ab" and "te"; both occur in "abc test", so
                // that item stays visible, while an item "abc" is hidden by "te".
                var lcword = word.Trim().ToLower();
                if (!item.WithoutDiacritics.Contains(lcword) && !item.Raw.Contains(lcword))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds an item's search text once and keeps it in haystackCache; the table holds its
        /// keys weakly, so entries do not keep removed items alive.
        /// </summary>
        private SearchHaystackData GetOrCreateHaystackData(object obj)
        {
            if (this.haystackCache.TryGetValue(obj, out var cached))
                return cached;

            // Model items are searched by their non-empty display name, category and view type
            // joined by spaces; int-string pairs by their Value; anything else by ToString().
            var text = obj is ExtendedTemplateListModel model ? string.Join(" ", new[] { model.DisplayName, model.Category, model.ViewAsType.ToString() }.Where(s => !string.IsNullOrEmpty(s))) :
                obj is KeyValuePair<int, string> keyValue ? keyValue.Value :
                obj?.ToString() ?? string.Empty;

            // Reached when a pair's Value or an item's ToString() is null; nothing is cached and
            // FilterItem hides the item.
            if (text == null)
                return null;

            var data = new SearchHaystackData
            {
                Raw = text.ToLower(),
                WithoutDiacritics = text.RemoveDiacritics().ToLower(),
            };
            this.haystackCache.Add(obj, data);

            return data;
        }

        /// <summary>
        /// Leaves filter mode, empties the box and shows every item.
        /// </summary>
        public void ResetFilter()
        {
            filterText = null;
            
            if (editableTextBox != null)
            {
                editableTextBox.Text = string.Empty;
            }
            
            view?.Refresh();
        }
    }
}
