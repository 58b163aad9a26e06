/*
 * A drop-down-list combo box that fills itself from an assigned analyzer collection and shows each
 * item by its Name property. Assigning Analyzers subscribes to the collection's change event and
 * rebuilds the list. Toggling VisibleEditableItem or a change notification also rebuilds it. Each
 * rebuild keeps the previous selection when it is still listed, otherwise it selects the first
 * item.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;

namespace jp.co.lordario.Dratanor.Controls
{
    /// <summary>
    /// DratanorAnalyzerItemの名前を表示するコンボボックス。
    /// SelectedItemで現在選択中のAnalyzerItemを取得できる。
    /// </summary>
    public class AnalyzerComboBox : ComboBox
    {
        DratanorAnalyzerCollection _items;

        public AnalyzerComboBox()
            : base()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DisplayMember = "Name";
        }

        void SetAnalyzers()
        {
            if (_items == null)
            {
                throw new InvalidOperationException("分析条件コレクションがNullのためこの操作は無効です。");
            }

            var lastSelectedItem = this.SelectedItem;
            this.BeginUpdate();

            this.Items.Clear();
            foreach (DratanorAnalyzerItem item in _items)
            {
                // Read-only items are always listed; other items are listed only while
                // VisibleEditableItem is true.
                if (this.VisibleEditableItem || item.ReadOnly)
                { this.Items.Add(item); }
            }

            // 以前選択されていたものが残っていればそれをもう一度選択状態にする。
            // ないなら0番目を選んでおく。
            if (lastSelectedItem != null && this.Items.IndexOf(lastSelectedItem) >= 0)
            { this.SelectedItem = lastSelectedItem; }
            else if (this.Items.Count > 0)
            { base.SelectedItem = this.Items[0]; }

            this.EndUpdate();
        }

        [System.ComponentModel.Browsable(false)]
        public new DratanorAnalyzerItem SelectedItem
        {
            get { return base.SelectedItem as DratanorAnalyzerItem; }
            set { base.SelectedItem = value; }
        }

        /// <summary>
        /// 編集可能な項目を表示するかどうかを取得・設定します。
        /// </summary>
        public bool VisibleEditableItem
        {
            get { return _visibleEditableItem; }

            set
            {
                // Rebuilds only when the value actually changes and a collection is assigned, so
                // setting this before Analyzers never throws.
                bool isSame = value == _visibleEditableItem;
                _visibleEditableItem = value;

                if (!isSame && _items != null)
                {
                    this.SetAnalyzers();
                }
            }
        }
        bool _visibleEditableItem;

        public DratanorAnalyzerCollection Analyzers
        {
            get { return _items; }

            set
            {
                if (value == null) { return; }

                // Subscribes only when a different collection is assigned, so re-assigning the
                // same one rebuilds without adding a second handler. A replaced collection keeps
                // its handler, and the sender check below ignores its events.
                if (_items != value)
                {
                    value.CollectionChanged += new AnalyzerCollectionChangeEventHandler(value_CollectionChanged);
                }
                _items = value;

                SetAnalyzers();
            }
        }

        void value_CollectionChanged(object sender, AnalyzerCollectionChangeEventArgs e)
        {
            // Nothing is rebuilt while a DataSource is bound.
            if (this.DataSource != null) { return; }

            if (sender != this.Analyzers) { return; }

            SetAnalyzers();
        }
    }
}
