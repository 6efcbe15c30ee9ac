/*
 * Builds a display tree of a folder hierarchy through a caller-supplied TreeBuilder, which creates
 * the nodes and links children to parents. This lets the same walk feed different tree types.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model
{

	using Folder = com.tormelin.Folder;
	using File = com.tormelin.File;

	public class FolderTreeModel
	{
		public FolderTreeModel()
		{
		}

		/// <summary>
		/// The parent node is created first, and its subfolders are sorted by name before
		/// recursing. Registry folders and their subtrees are skipped. A new folder is included,
		/// with its subtree, only when showNIVFolders is true.
		/// </summary>
		public virtual System.Object buildTree(Folder folder, TreeBuilder builder, bool showNIVFolders)
		{
			var sf = folder.getSubFolders();
			System.Object node = builder.createNode(folder);

			L10N.sort(sf, new FolderNameView(this));

			for (int i = 0; i < sf.Length; ++i)
			{
				Folder subFolder = sf[i];
				if (SDKTypeUtils.isRegistryFolder(subFolder))
				{
					continue;
				}
				if (!subFolder.isNew() || showNIVFolders)
				{
					System.Object child = buildTree(subFolder, builder, showNIVFolders);
					builder.addChild(node, child);
				}
			}
			return node;
		}

		public class FolderNameView : StringView
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private FolderTreeModel m_model;
			public virtual String getText(System.Object o)
			{
				// Supplies each folder's name as its sort text.
				return ((Folder)o).getName();
			}

			public FolderNameView(FolderTreeModel model)
			{
				m_model = model;
			}
		}
	}
}
