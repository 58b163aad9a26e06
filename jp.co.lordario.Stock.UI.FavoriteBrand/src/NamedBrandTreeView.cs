/*
 * Shows named brand groups as a two-level tree. Each top node is tagged with a
 * NamedBrandCollection from the manager, and its children with the Brand objects that collection
 * holds. Setting Manager or calling RefreshTreeNode rebuilds every node through SetNodes. Delete,
 * reached by the Delete key or a caller, confirms with the user unless IsConfirmAtDelete is set.
 * It then removes a brand from its group collection, or removes a whole group through the manager.
 * Renaming a group node writes the new label back to the collection's Name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jp.co.lordario.Stock;

namespace jp.co.lordario.Stock.UI.FavoriteBrandControls
{
    public class NamedBrandTreeView : TreeView
    {
        private INamedBrandManager _manager;

        private int _gNodeImgIndex;
        private int _bNodeImgIndex;
        /// <summary>
        /// When true, Delete skips the confirmation dialog; it defaults to false.
        /// </summary>
        private bool _isComfirmAtDelete;

        public NamedBrandTreeView()
        {
            _gNodeImgIndex = -1;
            _bNodeImgIndex = -1;
            // Keeps the selected node highlighted when the tree loses focus.
            HideSelection = false;

            KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Delete) { DeleteMenu_Click(sender, e); }
            };
        }
        private void SetNodes()
        {
            if (Manager == null)
            {
                return;
            }

            // Read before Nodes.Clear, which drops the selection. The group is matched again below
            // by reference, since Tag is compared as object, so it is reselected only if the
            // manager hands back the same collection instance.
            NamedBrandCollection sel = SelectedGroup;

            SuspendLayout();

            Nodes.Clear();

            string[] arr = Manager.GetNames();
            foreach (string s in arr)
            {
                TreeNode tn = CreateGroupNode(Manager.GetBrands(s));
                Nodes.Add(tn);
                AddBrandNodes(tn);

                if (tn.Tag == sel)
                {
                    this.SelectedNode = tn;
                }
            }
            // With no earlier selection the first group is selected; if the old group no longer
            // exists, nothing is selected.
            if (sel == null && Nodes.Count > 0)
            {
                Nodes[0].Expand();
                this.SelectedNode = Nodes[0];
            }

            ExpandAll();
            ResumeLayout();
        }
        private TreeNode CreateGroupNode(NamedBrandCollection brands)
        {
            TreeNode tn = new TreeNode(brands.Name);
            tn.Tag = brands;
            tn.ImageIndex = tn.SelectedImageIndex = GroupNodeImageIndex;

            return tn;
        }
        private void AddBrandNodes(TreeNode groupNode)
        {
            NamedBrandCollection col = groupNode.Tag as NamedBrandCollection;
            if (col == null)
            {
                return;
            }
            if (col.Count == 0)
            {
                // An empty group gets a text-only child whose Tag is null, which Delete,
                // SelectedGroup and SelectedBrand all treat as neither brand nor group.
                groupNode.Nodes.Add("銘柄が追加されていません...");
                return;
            }
            foreach (Brand b in col)
            {
                TreeNode tn;
                tn = new TreeNode();
                tn.Text = b.ToString();
                tn.Tag = b;
                tn.ImageIndex = tn.SelectedImageIndex = BrandNodeImageIndex;
                groupNode.Nodes.Add(tn);
            }
        }
        private void DeleteSelectedBrand()
        {
            Brand b = SelectedNode.Tag as Brand;
            if (b == null)
            {
                return;
            }
            if (SelectedGroup != null)
            {
                // The brand is removed from the group's collection object, and an emptied group
                // gets its placeholder only on the next rebuild.
                SelectedGroup.Remove(b);
            }
            SelectedNode.Remove();
        }
        private void DeleteSelectedGroup()
        {
            // A top-level node carries the group itself, while a child node finds its group in the
            // parent's Tag.
            NamedBrandCollection f =
                (SelectedNode.Parent == null ? SelectedNode.Tag : SelectedNode.Parent.Tag)
                as NamedBrandCollection;

            if (f == null)
            {
                return;
            }

            // The group is deleted from the manager by name, then its node is removed together
            // with its brand children.
            _manager.Delete(f.Name);
            SelectedNode.Remove();
        }
        private bool ConfirmDelete(TreeNode selectedNode)
        {
            if (selectedNode == null)
            {
                return false;
            }

            // When IsConfirmAtDelete is true the question is not shown and true is returned;
            // otherwise only a Yes answer allows deletion.
            return IsConfirmAtDelete ||
                MessageBox.Show(this, selectedNode.Text + " を削除します。 よろしいですか？",
                "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);

            // Label editing is allowed only on nodes whose Tag is a BrandCollection.
            LabelEdit = e.Node.Tag is BrandCollection;
        }
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);

            NamedBrandCollection col = e.Node.Tag as NamedBrandCollection;
            // A null Label means the edit was cancelled, so the name is left unchanged; only the
            // collection object is renamed here.
            if (col != null && e.Label != null)
            {
                col.Name = e.Label;
            }
        }
        private void DeleteMenu_Click(object sender, EventArgs e)
        {
            try
            {
                Delete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public void RefreshTreeNode()
        {
            SetNodes();
        }
        public void Delete()
        {
            if (!ConfirmDelete(SelectedNode))
            {
                return;
            }

            Brand b = SelectedNode.Tag as Brand;

            // Brand nodes are checked first, and a node tagged with neither type, such as the
            // placeholder, is left alone.
            if (b != null)
            {
                DeleteSelectedBrand();
                return;
            }
            NamedBrandCollection col = SelectedNode.Tag as NamedBrandCollection;
            if (col != null)
            {
                DeleteSelectedGroup();
            }
        }
        public bool IsConfirmAtDelete
        {
            get
            {
                return _isComfirmAtDelete;
            }
            set
            {
                _isComfirmAtDelete = value;
            }
        }
        public NamedBrandCollection SelectedGroup
        {
            get
            {
                if (this.SelectedNode == null)
                {
                    return null;
                }
                if (SelectedNode.Tag is Brand)
                {
                    // A brand node always sits under a group node, so its parent's Tag gives the
                    // group.
                    return SelectedNode.Parent.Tag as NamedBrandCollection;
                }

                return this.SelectedNode.Tag as NamedBrandCollection;
            }
        }
        public Brand SelectedBrand
        {
            get
            {
                if (this.SelectedNode == null)
                {
                    return null;
                }
                return this.SelectedNode.Tag as Brand;
            }
        }
        public int GroupNodeImageIndex
        {
            get
            {
                return _gNodeImgIndex;
            }
            set
            {
                _gNodeImgIndex = value;
            }
        }
        public int BrandNodeImageIndex
        {
            get
            {
                return _bNodeImgIndex;
            }
            set
            {
                _bNodeImgIndex = value;
            }
        }
        public INamedBrandManager Manager
        {
            get
            {
                return _manager;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                _manager = value;
                SetNodes();
            }
        }
    }
}
