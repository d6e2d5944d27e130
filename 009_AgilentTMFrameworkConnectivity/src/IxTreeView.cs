namespace Agilent.TMFramework.Connectivity
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Tree view control which displays the system, interface, device and VISA alias elements.
    /// </summary>
    public class IxTreeView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Constructor for IxTreeView
        /// </summary>
        public IxTreeView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_imageIndexMap = new Hashtable(s_indexTableInitialSize);
            m_interfaceNodes = new Hashtable(m_nodeTableInitialSize);
            m_deviceNodes = new Hashtable(m_nodeTableInitialSize);
            m_visaAliasNodes = new Hashtable(m_nodeTableInitialSize);

            // A placeholder system element gives the tree a root before the model sends anything.
            // A later IocSystem add or replace swaps its element into this same node.
            IocSystem rootIocSystem = new IocSystem();

            m_rootIxTreeNode = new IxTreeNode();
            m_rootIxTreeNode.IocElement = rootIocSystem;
            m_rootIxTreeNode.Text = rootIocSystem.DisplayName;
            m_rootIxTreeNode.ImageIndex = GetImageIndex(rootIocSystem, rootIocSystem.DisplayState);
            m_rootIxTreeNode.SelectedImageIndex = m_rootIxTreeNode.ImageIndex;
            // Selected and context nodes start at the root so that neither is null before the
            // first event.
            m_selectedIxTreeNode = m_rootIxTreeNode;
            m_contextIxTreeNode = m_rootIxTreeNode;

            m_treeView.Nodes.Add(m_rootIxTreeNode);
            // This is set before the AfterSelect handler is attached below, so constructing the
            // control raises no select event.
            m_treeView.SelectedNode = m_rootIxTreeNode;

            m_treeView.ContextMenu = m_treeContextMenu;
            m_treeView.ContextMenu.Popup += new EventHandler(ReceiveContextMenuEvent);
            m_treeView.AfterSelect += new TreeViewEventHandler(ReceiveAfterSelectEvent);
            m_treeView.AfterLabelEdit += new NodeLabelEditEventHandler(ReceiveLabelEditEvent);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns the image list, so disposing it releases the images.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Get a handle to the root IxTreeNode
        /// </summary>
        public IxTreeNode RootIxTreeNode
        {
            get { return m_rootIxTreeNode; }
        }

        /// <summary>
        /// Get a handle to the selected IxTreeNode
        /// </summary>
        public IxTreeNode SelectedIxTreeNode
        {
            get { return m_selectedIxTreeNode; }
        }

        /// <summary>
        /// Get and set a handle to the IxTreeNode for the Context Menu
        /// </summary>
        public IxTreeNode ContextIxTreeNode
        {
            get { return m_contextIxTreeNode; }
            set { m_contextIxTreeNode = value; }
        }

        /// <summary>
        /// Get the IxTreeNode at the specified point
        /// </summary>
        /// <param name="pt">Point containing X-Y coordinates</param>
        public IxTreeNode GetNodeAt(System.Drawing.Point pt)
        {
            // The cast holds for the nodes this class adds. The result is null when no node is
            // under the point.
            return (IxTreeNode) m_treeView.GetNodeAt(pt);
        }

        /// <summary>
        /// Set the IxTreeNode selected in the treeview
        /// </summary>
        /// <param name="node">IxTreeNode</param>
        public void SetSelectedIxTreeNode(IxTreeNode node)
        {
            if (node == null) return;

            SetSelectedIxTreeNode(node.IocElement);
        }

        /// <summary>
        /// Set the IxTreeNode selected in the treeview
        /// </summary>
        /// <param name="element">IocElement</param>
        public void SetSelectedIxTreeNode(IocElement element)
        {
            // Hidden elements are never selected. Unknown or missing nodes are logged and leave
            // the selection as it is.
            if (element == null) return;
            // Don't show any hidden resources
            if (element.Hidden == true) return;

            IxTreeNode node = null;
            if (element is IocSystem)
            {
                // Validate...
                if (m_rootIxTreeNode.IocElement.HashKey == element.HashKey)
                {
                    node = m_rootIxTreeNode;
                }
                else
                {
                    // On a mismatch nothing is selected; only the log records it.
                    IoLog.Error((string.Format("Root node IocSystem element mismatch {0} != {1}", m_rootIxTreeNode.IocElement.HashKey, element.HashKey)), "IxTreeView.SetSelectedIxTreeNode");
                }
            }
            else if (element is IocInterface)
            {
                if (m_interfaceNodes.ContainsKey(element.HashKey))
                {
                    node = (IxTreeNode) m_interfaceNodes[element.HashKey];
                }
                else
                {
                    IoLog.Error((string.Format("Missing node with IocInterface element {0}",
                         element.HashKey)), "IxTreeView.SetSelectedIxTreeNode");
                }
            }
            else if (element is IocDevice)
            {
                if (m_deviceNodes.ContainsKey(element.HashKey))
                {
                    node = (IxTreeNode) m_deviceNodes[element.HashKey];
                }
                else
                {
                    IoLog.Error((string.Format("Missing node with IocDevice element {0}",
                         element.HashKey)), "IxTreeView.SetSelectedIxTreeNode");
                }
            }
            else if (element is IocVisaAlias)
            {
                if (m_visaAliasNodes.ContainsKey(element.HashKey))
                {
                    node = (IxTreeNode) m_visaAliasNodes[element.HashKey];

                }
                else
                {
                    IoLog.Error((string.Format("Missing node with IocVisaAlias element {0}",
                        element.HashKey)), "IxTreeView.SetSelectedIxTreeNode");
                }
            }
            else
            {
                IoLog.Error((string.Format("Unrecognized element {0} of type {1}",
                    element.HashKey, element.GetType().ToString())), "IxTreeView.SetSelectedIxTreeNode");
            }

            if (node != null)
            {
                // Setting SelectedNode to the node already selected raises no AfterSelect. The
                // refresh and the select event are therefore done here by hand, so callers always
                // get the event.
                if (node == m_selectedIxTreeNode)
                {
                    UpdateIxTreeNodeVisualState(node);
                    OnSelectNodeEvent(this, new TreeViewEventArgs(node));
                }
                else
                {
                    // This raises AfterSelect, and ReceiveAfterSelectEvent then records the node,
                    // refreshes it and sends the select event.
                    m_treeView.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Add a new resource to the tree. Must be hooked up to an event from IoResourceModel.
        /// Only called by AddElement event. Adding a new element which is hidden is prohibited.
        /// </summary>
        /// <param name="element">IocElement</param>
        public void AddResource(IocElement element)
        {
            if (element == null) return;
            // Don't show any hidden resources
            if (element.Hidden == true) return;

            if (element is IocSystem)
            {
                if (m_rootIxTreeNode != null)
                {
                    // The root node is reused; only its element is swapped, and it is never
                    // recreated.
                    m_rootIxTreeNode.IocElement = element;
                    UpdateIxTreeNodeVisualState(m_rootIxTreeNode);
                    m_rootIxTreeNode.Expand();
                }
                else
                {
                    IoLog.Error("Missing root node of IxTreeView", "IxTreeView.AddResource");
                }
            }
            else if (element is IocInterface)
            {
                // If the node already exists delete it.
                if (m_interfaceNodes.ContainsKey(element.HashKey))
                {
                    // Hashtable.Add throws on a duplicate key, so the stale entry is dropped
                    // before the new node is registered below.
                    m_interfaceNodes.Remove(element.HashKey);
                    IoLog.Error((string.Format("Missing node with IocInterface element {0}",
                        element.HashKey)), "IxTreeView.AddResource");
                }

                // Create the new node with its icon.
                IxTreeNode node = new IxTreeNode();
                node.IocElement = element;
                // Text must be set before insertion, since InsertIxTreeNodeAlphabetically compares
                // display names.
                UpdateIxTreeNodeVisualState(node);

                // Since nodes can be visually moved (dragged), we find the parent
                // node from the root each time. This keeps consistent with the model
                // and prevents any cases where the visual tree gets out of sync.
                IxTreeNode parentNode = m_rootIxTreeNode;

                // Insert the node alphabetically in with the siblings.
                InsertIxTreeNodeAlphabetically(parentNode, node);
                m_interfaceNodes.Add(node.IocElement.HashKey, node);

                // Only newly created elements force their ancestors open, so the new node is
                // visible.
                if (element.New == true)
                {
                    ExpandIxTreeNodeAncestors(node);
                }
            }
            else if (element is IocDevice)
            {
                // A device whose interface node is not in the tree is dropped without a log entry.
                // Aliases follow the same rule with their device node.
                if (m_interfaceNodes.ContainsKey(element.ParentHashKey))
                {
                    // If the node already exists delete it.
                    if (m_deviceNodes.ContainsKey(element.HashKey))
                    {
                        m_deviceNodes.Remove(element.HashKey);
                        IoLog.Error((string.Format("Missing node with IocDevice element {0}",
                            element.HashKey)), "IxTreeView.AddResource");
                    }

                    // Create the new node with its icon.
                    IxTreeNode node = new IxTreeNode();
                    node.IocElement = element;
                    UpdateIxTreeNodeVisualState(node);

                    // Since nodes can be visually moved (dragged), we find the parent
                    // node from the root each time. This keeps consistent with the model
                    // and prevents any cases where the visual tree gets out of sync.
                    IxTreeNode parentNode = (IxTreeNode) m_interfaceNodes[element.ParentHashKey];

                    // Insert the node alphabetically in with the siblings.
                    InsertIxTreeNodeAlphabetically(parentNode, node);
                    m_deviceNodes.Add(node.IocElement.HashKey, node);

                    if (element.New == true)
                    {
                        ExpandIxTreeNodeAncestors(node);
                    }
                }
            }
            else if (element is IocVisaAlias)
            {
                if (m_deviceNodes.ContainsKey(element.ParentHashKey))
                {
                    // If the node already exists delete it.
                    if (m_visaAliasNodes.ContainsKey(element.HashKey))
                    {
                        m_visaAliasNodes.Remove(element.HashKey);
                        IoLog.Error((string.Format("Missing node with IocVisaAlias element {0}",
                            element.HashKey)), "IxTreeView.AddResource");
                    }

                    // Create the new node with its icon.
                    IxTreeNode node = new IxTreeNode();
                    node.IocElement = element;
                    UpdateIxTreeNodeVisualState(node);

                    // Since nodes can be visually moved (dragged), we find the parent
                    // node from the root each time. This keeps consistent with the model
                    // and prevents any cases where the visual tree gets out of sync.
                    IxTreeNode parentNode = (IxTreeNode) m_deviceNodes[element.ParentHashKey];

                    // Insert the node alphabetically in with the siblings.
                    InsertIxTreeNodeAlphabetically(parentNode, node);
                    m_visaAliasNodes.Add(node.IocElement.HashKey, node);

                    if (element.New == true)
                    {
                        ExpandIxTreeNodeAncestors(node);
                    }
                }
            }
            else
            {
                IoLog.Error((string.Format("Unrecognized element {0} of type {1}",
                    element.HashKey, element.GetType().ToString())), "IxTreeView.AddResource");
            }
        }

        /// <summary>
        /// Update an existing resource in the tree. Must be hooked up to an event from IoResourceModel.
        /// Only called by UpdateElement event.
        /// </summary>
        /// <param name="element"></param>
        public void UpdateResource(IocElement element)
        {
            if (element == null) return;

            IxTreeNode existing = null;
            // A hidden element that has an interface node is removed from the tree instead of
            // updated. Only the interface map is checked here, so hidden devices and aliases go on
            // to the branches below.
            if (element.Hidden == true && !(element is IocSystem) && m_interfaceNodes.ContainsKey(element.HashKey))
            {
                existing = (IxTreeNode) m_interfaceNodes[element.HashKey];

                IxTreeNode selected = null;
                if (existing != null)
                {
                    // NextNode is read before the delete, because a node that has been removed
                    // from the tree has no parent and so no next sibling.
                    selected = (IxTreeNode) existing.NextNode;
                }

                DeleteResource(element);

                if (selected != null)
                {
                    UpdateIxTreeNodeVisualState(selected);
                }
                return;
            }

            if (element is IocSystem)
            {
                if (m_rootIxTreeNode != null)
                {
                    // The root's element is taken from the event when it is missing or has a
                    // different key, then refreshed in all cases.
                    if (m_rootIxTreeNode.IocElement == null)
                    {
                        m_rootIxTreeNode.IocElement = element;
                        IoLog.Error("Root node is missing IocSystem element", "IxTreeView.UpdateResource");
                    }
                    else if (m_rootIxTreeNode.IocElement.HashKey != element.HashKey)
                    {
                        m_rootIxTreeNode.IocElement = element;
                        IoLog.Error((string.Format("Root node IocSystem element mismatch {0} != {1}",
                            m_rootIxTreeNode.IocElement.HashKey, element.HashKey)), "IxTreeView.UpdateResource");
                    }

                    UpdateIxTreeNodeVisualState(m_rootIxTreeNode);
                }
                else
                {
                    IoLog.Error("Root node is completely missing!", "IxTreeView.UpdateResource");
                }
            }
            else if (element is IocInterface)
            {
                if (m_interfaceNodes.ContainsKey(element.HashKey))
                {
                    existing = (IxTreeNode) m_interfaceNodes[element.HashKey];
                    UpdateIxTreeNodeVisualState(existing);
                }
                else if (m_rootIxTreeNode.IocElement.HashKey == element.ParentHashKey)
                {
                    AddResource(element);
                }
                else
                {
                    AddResource(element);
                    IoLog.Error((string.Format("Parent {0} of IocInterface element {1} is missing from IxTreeView",
                        element.ParentHashKey, element.HashKey)), "IxTreeView.UpdateResource");
                }
            }
            else if (element is IocDevice)
            {
                if (m_deviceNodes.ContainsKey(element.HashKey))
                {
                    existing = (IxTreeNode) m_deviceNodes[element.HashKey];
                    UpdateIxTreeNodeVisualState(existing);
                }
                else if (m_interfaceNodes.ContainsKey(element.ParentHashKey))
                {
                    AddResource(element);
                }
            }
            else if (element is IocVisaAlias)
            {
                if (m_visaAliasNodes.ContainsKey(element.HashKey))
                {
                    existing = (IxTreeNode) m_visaAliasNodes[element.HashKey];
                    UpdateIxTreeNodeVisualState(existing);
                }
                else if (m_deviceNodes.ContainsKey(element.ParentHashKey))
                {
                    AddResource(element);
                }
            }
            else
            {
                IoLog.Error((string.Format("Unrecognized element {0} of type {1}",
                    element.HashKey, element.GetType().ToString())), "IxTreeView.UpdateResource");
            }
        }

        /// <summary>
        /// Expand a resource in the tree. Hidden resources are always collapsed so
        /// expanding a hidden resource does nothing.
        /// </summary>
        /// <param name="element">IocElement</param>
        public void ExpandResource(IocElement element)
        {
            if (element == null) return;
            // Don't show any hidden resources
            if (element.Hidden == true) return;

            IxTreeNode node = null;
            // Unknown types and elements without a node are ignored without logging.
            if (element is IocSystem)
            {
                if (m_rootIxTreeNode != null)
                {
                    m_rootIxTreeNode.Expand();
                }
            }
            else if (element is IocInterface)
            {
                if (m_interfaceNodes.ContainsKey(element.HashKey))
                {
                    node = (IxTreeNode) m_interfaceNodes[element.HashKey];
                    node.Expand();
                }
            }
            else if (element is IocDevice)
            {
                if (m_deviceNodes.ContainsKey(element.HashKey))
                {
                    node = (IxTreeNode) m_deviceNodes[element.HashKey];
                    node.Expand();
                }
            }
            else if (element is IocVisaAlias)
            {
                if (m_visaAliasNodes.ContainsKey(element.HashKey))
                {
                    node = (IxTreeNode) m_visaAliasNodes[element.HashKey];
                    node.Expand();
                }
            }
        }

        /// <summary>
        /// Deletes a resource from the tree. Deleting hidden resources is allowed.
        /// </summary>
        /// <param name="element">IocElement</param>
        public void DeleteResource(IocElement element)
        {
            if (element == null) return;

            // The root cannot be deleted; it exists for the control's whole lifetime.
            if (element is IocSystem)
            {
                IoLog.Error("Deleting the root node of IxTreeView is prohibited!", "IxTreeView.DeleteResource");
            }
            else if (element is IocInterface)
            {
                DeleteInterface(element);
            }
            else if (element is IocDevice)
            {
                DeleteDevice(element);
            }
            else if (element is IocVisaAlias)
            {
                DeleteVisaAlias(element);
            }
            else
            {
                IoLog.Error((string.Format("Unrecognized element {0} of type {1}",
                    element.HashKey, element.GetType().ToString())), "IxTreeView.UpdateResource");
            }
        }

        /// <summary>
        /// Replaces a resource in the tree. Same operation as UpdateResource except uses
        /// ReplaceElement event from IoResourceModel.
        /// </summary>
        /// <param name="element"></param>
        public void ReplaceResource(IocElement element)
        {
            if (element == null) return;
            // Don't show any hidden resources
            if (element.Hidden == true) return;

            if (element is IocSystem)
            {
                if (m_rootIxTreeNode != null)
                {
                    m_rootIxTreeNode.IocElement = element;
                    UpdateIxTreeNodeVisualState(m_rootIxTreeNode);
                }
                else
                {
                    IoLog.Error("Root node is completely missing!", "IxTreeView.ReplaceResource");
                }
            }
            else if (element is IocInterface)
            {
                // Replace only swaps the element of an existing node. Unlike UpdateResource, a
                // missing node is logged but not added.
                if (m_interfaceNodes.ContainsKey(element.HashKey))
                {
                    IxTreeNode node = (IxTreeNode) m_interfaceNodes[element.HashKey];
                    node.IocElement = element;
                    UpdateIxTreeNodeVisualState(node);
                }
                else
                {
                    IoLog.Error((string.Format("Missing node with IocInterface element {0}",
                        element.HashKey)), "IxTreeView.ReplaceResource");
                }
            }
            else if (element is IocDevice)
            {
                if (m_deviceNodes.ContainsKey(element.HashKey))
                {
                    IxTreeNode node = (IxTreeNode) m_deviceNodes[element.HashKey];
                    node.IocElement = element;
                    UpdateIxTreeNodeVisualState(node);
                }
                else
                {
                    IoLog.Error((string.Format("Missing node with IocDevice element {0}",
                        element.HashKey)), "IxTreeView.ReplaceResource");
                }
            }
            else if (element is IocVisaAlias)
            {
                if (m_visaAliasNodes.ContainsKey(element.HashKey))
                {
                    IxTreeNode node = (IxTreeNode) m_visaAliasNodes[element.HashKey];
                    node.IocElement = element;
                    UpdateIxTreeNodeVisualState(node);
                }
                else
                {
                    IoLog.Error((string.Format("Missing node with IocVisaAlias element {0}",
                        element.HashKey)), "IxTreeView.ReplaceResource");
                }
            }
            else
            {
                IoLog.Error((string.Format("Unrecognized element {0} of type {1}",
                    element.HashKey, element.GetType().ToString())), "IxTreeView.UpdateResource");
            }
        }

        /// <summary>
        /// Put an IxTreeNode into Rename mode
        /// </summary>
        /// <param name="node">IxTreeNode</param>
        public void RenameIxTreeNode(IxTreeNode node)
        {
            if (node == null) return;
            if (node.IocElement == null) return;

            // Label editing is switched on only for this call; ReceiveLabelEditEvent switches it
            // off when the edit ends, so users cannot start edits in other ways.
            m_treeView.LabelEdit = true;
            if (!node.IsEditing)
            {
                m_treeView.SelectedNode = node;
                string originalName = node.IocElement.ExplicitName;
                if (originalName == null)
                {
                    originalName = string.Empty;
                }
                // The editor starts from the explicit name, not the display name, with an empty
                // string when there is none.
                node.Text = originalName;
                node.BeginEdit();
            }
        }

        /// <summary>
        /// Update an IxTreeNode visually based on its state in the model.
        /// </summary>
        /// <param name="node">IxTreeNode</param>
        public void UpdateIxTreeNode(IxTreeNode node)
        {
            if (node == null) return;
            if (node.IocElement == null) return;
            // Don't show any hidden resources
            if (node.IocElement.Hidden == true) return;

            UpdateIxTreeNodeVisualState(node);
        }

        /// <summary>
        /// Update an entire tree visually based on its state in the model.
        /// </summary>
        public void UpdateIxTreeView()
        {
            UpdateIxTreeView(m_rootIxTreeNode);
        }

        public void UpdateIxTreeView(IxTreeNode rootNode)
        {
            UpdateIxTreeNode(rootNode);

            // Children are visited even when their parent is hidden, because UpdateIxTreeNode
            // skips only that one node. rootNode must not be null.
            foreach (IxTreeNode node in rootNode.Nodes)
            {
                UpdateIxTreeView(node);
            }
        }

        /// <summary>
        /// Private method which handles updating the visual state of a node.
        /// </summary>
        /// <param name="node"></param>
        private void UpdateIxTreeNodeVisualState(IxTreeNode node)
        {
            if (node == null) return;
            if (node.IocElement == null) return;

            IocElement element = node.IocElement;

            node.Text = element.DisplayName;

            node.ImageIndex = GetImageIndex(element, element.DisplayState);
            // The same index is used for both, so the icon does not change when the node is
            // selected.
            node.SelectedImageIndex = node.ImageIndex;
        }

        /// <summary>
        /// Private method which removes any interface nodes, child device nodes, and child
        /// instrument nodes.
        /// </summary>
        /// <param name="element"></param>
        private void DeleteInterface(IocElement element)
        {
            if (m_interfaceNodes.ContainsKey(element.HashKey))
            {
                IxTreeNode existing = (IxTreeNode) m_interfaceNodes[element.HashKey];
                m_interfaceNodes.Remove(element.HashKey);

                // The children are copied first because DeleteDevice removes each child from
                // existing.Nodes. Enumerating the live collection while it shrinks would skip or
                // fail.
                foreach (IxTreeNode deviceNode in new ArrayList(existing.Nodes))
                {
                    DeleteDevice(deviceNode.IocElement);
                }

                IxTreeNode parentNode = (IxTreeNode) existing.Parent;
                // Removing the node also takes whatever children remain under it out of the tree.
                parentNode.Nodes.Remove(existing);
            }
        }

        /// <summary>
        /// Private method which removes any device nodes and child instrument nodes.
        /// </summary>
        /// <param name="element"></param>
        private void DeleteDevice(IocElement element)
        {
            if (m_deviceNodes.ContainsKey(element.HashKey))
            {
                IxTreeNode existing = (IxTreeNode) m_deviceNodes[element.HashKey];
                m_deviceNodes.Remove(element.HashKey);

                foreach (IxTreeNode visaAliasNode in new ArrayList(existing.Nodes))
                {
                    DeleteVisaAlias(visaAliasNode.IocElement);
                }

                IxTreeNode parentNode = (IxTreeNode) existing.Parent;
                parentNode.Nodes.Remove(existing);
            }
        }

        /// <summary>
        /// Private method which removes VISA-Alias nodes.
        /// </summary>
        /// <param name="element"></param>
        private void DeleteVisaAlias(IocElement element)
        {
            if (m_visaAliasNodes.ContainsKey(element.HashKey))
            {
                IxTreeNode existing = (IxTreeNode) m_visaAliasNodes[element.HashKey];
                m_visaAliasNodes.Remove(element.HashKey);

                IxTreeNode parentNode = (IxTreeNode) existing.Parent;
                parentNode.Nodes.Remove(existing);
            }
        }

        /// <summary>
        /// Private method which expands the parent node of a node to the root.
        /// </summary>
        /// <param name="node"></param>
        private void ExpandIxTreeNodeAncestors(IxTreeNode node)
        {
            // Expands every ancestor up to and including the root. For an alias, that is its
            // device, then its interface, then the root.
            IxTreeNode parentNode = (IxTreeNode) node.Parent;

            if (parentNode != null)
            {
                parentNode.Expand();

                if (parentNode != m_rootIxTreeNode)
                {
                    ExpandIxTreeNodeAncestors(parentNode);
                }
            }
        }

        /// <summary>
        /// Private method which inserts a node alphabetically into a sibling node collection.
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="childNode"></param>
        private void InsertIxTreeNodeAlphabetically(IxTreeNode parentNode, IxTreeNode childNode)
        {
            if (parentNode == null || childNode == null) return;

            if (parentNode.Nodes.Count > 0)
            {
                foreach (IxTreeNode node in parentNode.Nodes)
                {
                    // Culture-sensitive compare. The child goes before the first sibling that
                    // sorts after it; siblings with equal text stay ahead of it. For example, "B"
                    // among "A","C" lands at index 1.
                    if (string.Compare(childNode.Text, node.Text) < 0)
                    {
                        // The return stops the foreach right away, because the collection has just
                        // changed.
                        parentNode.Nodes.Insert(node.Index, childNode);
                        return;
                    }
                }
            }

            parentNode.Nodes.Add(childNode);
        }

        /// <summary>
        /// Private helper function
        /// </summary>
        /// <param name="element"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private int GetImageIndex(IocElement element, IocElementDisplayState state)
        {
            string elementKey = CreateElementKey(element);
            if (!m_imageIndexMap.Contains(elementKey))
            {
                AddIocElementIcons(element);
            }

            string iconKey = CreateIconKey(element, element.DisplayState);
            // Remotely shared interfaces use the decorated icon that AddIocElementIcon stored
            // under the ".Shared" key.
            if (element is IocInterface
                && ((IocInterface) element).RemotelyShared)
            {
                iconKey = CreateIconKeyForSharedAttribute(element, element.DisplayState);
            }

            try
            {
                // A missing icon key makes the indexer return null, and unboxing null throws. The
                // catch then logs it and falls back to image index 0.
                int imageIndex = (int) m_imageIndexMap[iconKey];
                return imageIndex;
            }
            catch (Exception e)
            {
                IoLog.Error(e.ToString(), "IxTreeView.GetIMageIndex");
                return 0;
            }
        }

        /// <summary>
        /// Creates the key identifying the element type in the image index map.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private string CreateElementKey(IocElement element)
        {
            // Icons are keyed by runtime type name, so every element of one class shares one icon
            // set, loaded from whichever element of that class is seen first.
            return element.GetType().ToString();
        }

        /// <summary>
        /// Creates the key of the icon for an element type in a display state.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private string CreateIconKey(IocElement element, IocElementDisplayState state)
        {
            // Gives "<full type name>.<state>", e.g. "<full type name>.Warning". Keys must match
            // what AddIocElementIcon stored, or GetImageIndex falls back to 0.
            return CreateElementKey(element) + "." + state.ToString();
        }

        /// <summary>
        /// Creates the key of the shared-decorated icon for an element type in a display state.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private string CreateIconKeyForSharedAttribute(IocElement element, IocElementDisplayState state)
        {
            return CreateIconKey(element, state) + ".Shared";
        }

        /// <summary>
        /// Adds the icons for every display state of the element type to the image list.
        /// </summary>
        /// <param name="element"></param>
        private void AddIocElementIcons(IocElement element)
        {
            string elementKey = CreateElementKey(element);
            if (!m_imageIndexMap.Contains(elementKey))
            {
                // The type key is stored with a dummy value of 0 only to mark that this element
                // type's icons are loaded. The same map also holds the icon keys, whose values are
                // real image indexes. Its 8 states give 8 images for most types and 16 for an
                // interface type, since each state also adds a shared-decorated image.
                m_imageIndexMap.Add(elementKey, 0);
                AddIocElementIcon(element, IocElementDisplayState.Disabled);
                AddIocElementIcon(element, IocElementDisplayState.Failed);
                AddIocElementIcon(element, IocElementDisplayState.Warning);
                AddIocElementIcon(element, IocElementDisplayState.New);
                AddIocElementIcon(element, IocElementDisplayState.Unknown);
                AddIocElementIcon(element, IocElementDisplayState.ParentDisabled);
                AddIocElementIcon(element, IocElementDisplayState.Verified);
                AddIocElementIcon(element, IocElementDisplayState.Default);
            }
        }

        /// <summary>
        /// Adds the icon of the element for one display state to the image list. Interfaces
        /// also get an icon with the shared decoration.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="state"></param>
        private void AddIocElementIcon(IocElement element, IocElementDisplayState state)
        {
            string iconKey = CreateIconKey(element, state);
            System.Drawing.Icon icon = element.GetIcon(state);
            // The index is read before Add, so it equals the position the new image takes. With 8
            // images already in the list, this icon becomes index 8 and the map records 8.
            int imageIndex = m_treeImageList.Images.Count;
            m_treeImageList.Images.Add(icon);
            m_imageIndexMap.Add(iconKey, imageIndex);

            if (element is IocInterface)
            {
                IocInterface iocInterface = (IocInterface) element;
                iconKey = CreateIconKeyForSharedAttribute(element, state);
                icon = iocInterface.GetIconWithSharedDecoration(state);
                imageIndex = m_treeImageList.Images.Count;
                m_treeImageList.Images.Add(icon);
                m_imageIndexMap.Add(iconKey, imageIndex);
            }
        }

        /// <summary>
        /// Raised when a node is selected in the tree.
        /// </summary>
        public event TreeViewEventHandler SendSelectNodeEvent;

        /// <summary>
        /// Raised when the context menu of the tree pops up.
        /// </summary>
        public event ContextMenuEventHandler SendContextMenuEvent;

        /// <summary>
        /// Raised when the label of a node has been edited.
        /// </summary>
        public event NodeLabelEditEventHandler SendRenameNodeEvent;

        /// <summary>
        /// This is called to send an SelectNodeEvent. The object calling this method is the sender.
        /// </summary>
        public void OnSelectNodeEvent(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (SendSelectNodeEvent != null)
            {
                // The sender passed on is always this control, whatever sender was given.
                SendSelectNodeEvent(this, e);
            }
        }

        /// <summary>
        /// This is called to send an ContextMenuEvent. The object calling this method is the sender.
        /// </summary>
        public void OnContextMenuEvent(object sender, ContextMenuEventArgs e)
        {
            // A null sender (no node under the mouse) or null args raises nothing.
            if ((sender == null) || (e == null)) return;

            if (SendContextMenuEvent != null)
            {
                // Unlike the other two events, the sender passed on is the node the menu opened
                // over, not this control.
                SendContextMenuEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires the RenameNodeEvent. 
        /// </summary>
        /// <param name="sender">The object calling OnRenameNodeEvent()</param>
        /// <param name="e">EventArgs containing the new label.</param>
        public void OnRenameNodeEvent(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            if (SendRenameNodeEvent != null)
            {
                SendRenameNodeEvent(this, e);
            }
        }

        /// <summary>
        /// This method receives element events from the model and adds, updates, deletes
        /// or replaces the matching nodes of the tree.
        /// </summary>
        public void ReceiveIocElementEvent(object sender, IocElementEventArgs e)
        {
            // Events without a previous state are ignored for every event type, not just replace.
            if ((sender == null) || (e == null)) return;
            if (e.Element == null) return;
            if (e.PreviousStateOfElement == null) return;

            // Only events from an IocModel change the tree; all other senders are only logged.
            if (sender is IocModel)
            {
                switch (e.EventType)
                {
                    case IocElementEventType.AddElement:
                        AddResource(e.Element); 
                        break;
                    case IocElementEventType.UpdateElement:
                        UpdateResource(e.Element);
                        break;
                    // Modify and Update take the same path.
                    case IocElementEventType.ModifyElement:
                        UpdateResource(e.Element);
                        break;
                    case IocElementEventType.DeleteElement:
                        DeleteResource(e.Element);
                        break;
                    case IocElementEventType.ReplaceElement:
                        ReplaceResource(e.Element);
                        break;
                    default:
                        IoLog.Error((string.Format("Unrecognized IocElementEventType {0}", 
                            e.EventType.ToString())), "IxTreeView.ReceiveIocElementEvent");
                        break;
                }
            }
            else
            {
                IoLog.Error((string.Format("Unrecognized sender of type {0}",
                    sender.GetType().ToString())), "IxTreeView.ReceiveIocElementEvent");
            }
        }

        /// <summary>
        /// This method receives context menu events. The sender is the object which created the context menu.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ReceiveContextMenuEvent(object sender, System.EventArgs e)
        {
            if ((sender == null) || (e == null)) return;

            if (sender is ContextMenu && sender == m_treeContextMenu)
            {
                // The menu is emptied on every popup so that subscribers build the items for the
                // node under the mouse.
                m_treeContextMenu.MenuItems.Clear();
                System.Drawing.Point screenPt = Control.MousePosition;
                System.Drawing.Point testPt = m_treeView.PointToClient(screenPt);
                // Mouse position is in screen coordinates and converted to tree coordinates. The
                // result is null over empty space.
                m_contextIxTreeNode = (IxTreeNode) m_treeView.GetNodeAt(testPt);
                // With a null node, OnContextMenuEvent returns early, so right-clicking empty
                // space raises no event and leaves the menu empty.
                OnContextMenuEvent(m_contextIxTreeNode, new ContextMenuEventArgs(m_treeContextMenu));
            }
            else
            {
                IoLog.Error((string.Format("Unrecognized sender of type {0}",
                    sender.GetType().ToString())), "IxTreeView.ReceiveContextMenuEvent");
            }
        }

        /// <summary>
        /// This method receives AfterSelect events from the TreeView. The sender is the treeview
        /// which sent the event.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ReceiveAfterSelectEvent(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if ((sender == null) || (e == null)) return;
            // Nodes that are not IxTreeNode are ignored, so m_selectedIxTreeNode always stays an
            // IxTreeNode.
            if (!(e.Node is IxTreeNode)) return;

            if (sender is TreeView && sender == m_treeView)
            {
                m_selectedIxTreeNode = (IxTreeNode) e.Node;
                UpdateIxTreeNodeVisualState(m_selectedIxTreeNode);
                OnSelectNodeEvent(this, e);
            }
            else
            {
                IoLog.Error((string.Format("Unrecognized sender of type {0}",
                    sender.GetType().ToString())), "IxTreeView.ReceiveAfterSelectEvent");
            }
        }

        /// <summary>
        /// This method receives LabelEditEvents from the TreeView. The sender is the treeview
        /// which sent the event.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ReceiveLabelEditEvent(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            // The rename is passed on before editing is turned off, so a handler can still set
            // CancelEdit. Label is null when the user leaves the text unchanged or cancels.
            OnRenameNodeEvent(this, e);
            m_treeView.LabelEdit = false;
        }

        //--------------------------------------------------------------------
        //                        Private DOTNET TreeView Members
        //--------------------------------------------------------------------
        private const int s_indexTableInitialSize = 256;
        /// <summary>
        /// Initial capacities only; the tables grow beyond them.
        /// </summary>
        private const int m_nodeTableInitialSize = 32;
        private System.Windows.Forms.TreeView m_treeView;
        private System.Windows.Forms.ImageList m_treeImageList;
        private System.Windows.Forms.ContextMenu m_treeContextMenu;
        private System.ComponentModel.IContainer components;
        private System.Collections.Hashtable m_imageIndexMap;
        private System.Collections.Hashtable m_interfaceNodes;
        private System.Collections.Hashtable m_deviceNodes;
        private System.Collections.Hashtable m_visaAliasNodes;
        private IxTreeNode m_rootIxTreeNode;
        private IxTreeNode m_selectedIxTreeNode;
        private IxTreeNode m_contextIxTreeNode;

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            // Create a new instance of the TreeView
            m_treeView = new System.Windows.Forms.TreeView();

            // Create a new instance of the ImageList.
            m_treeImageList = new System.Windows.Forms.ImageList(this.components);

            // Create a new instance of the ContextMenu.
            m_treeContextMenu = new System.Windows.Forms.ContextMenu();

            this.SuspendLayout();

            m_treeView.BorderStyle = BorderStyle.None;
            m_treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            m_treeView.Font = new System.Drawing.Font("Tahoma", 8.25F);
            m_treeView.HideSelection = false;
            m_treeView.ImageIndex = 0;
            m_treeView.ImageList = m_treeImageList;
            m_treeView.Indent = 19;
            m_treeView.ItemHeight = 18;
            m_treeView.Location = new System.Drawing.Point(0, 0);
            m_treeView.Name = "m_treeView";
            m_treeView.SelectedImageIndex = 0;
            m_treeView.Size = new System.Drawing.Size(264, 328);
            m_treeView.Sorted = true;
            m_treeView.TabIndex = 0;

            // Set up the ImageList used by the TreeView
            m_treeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            m_treeImageList.ImageSize = new System.Drawing.Size(16, 16);
            m_treeImageList.TransparentColor = System.Drawing.Color.Transparent;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);

            this.AutoSize = true;

            this.Controls.Add(m_treeView);

            this.DoubleBuffered = true;

            this.Name = "IxTreeView";
            this.Size = new System.Drawing.Size(264, 328);

            this.ResumeLayout(false);

        }
        #endregion
    }

    //--------------------------------------------------------------------
    //                Public Class IocTreeRenameNodeEventArgs
    //--------------------------------------------------------------------
    /// <summary>
    /// Event arguments for when a node is renamed on the displayed tree.
    /// </summary>
    public class IocTreeRenameNodeEventArgs : EventArgs
    {
        public IxTreeNode Node;
        public string NewName = string.Empty;

        public IocTreeRenameNodeEventArgs(IxTreeNode node, string newName) : base()
        {
            Node = node;
            NewName = newName;
        }
    }
}
