/*
 * Works out which access-rights models apply to a selected object and shows them in an
 * access-rights admin dialog. getAccessRightsModels checks the object's kind in a fixed order.
 * Servers, types, filters, queries, promotion states, files and other items each get a fixed set
 * of one to three models, after checking server support where needed. Projects, views and folders
 * instead get a list that starts with their own model, then models for the server's built-in
 * types, then one for each further component type. A null result means no dialog is shown.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;

namespace com.elrevia.tormelin.gui.model.action
{
    public class AccessRightsActionUtils
    {
        /// <summary>
        /// Does nothing without a server or when no models apply; otherwise the component receives
        /// both the server and the models before it is shown.
        /// </summary>
        public static void showAccessRightsViewer(object parent, object sdkObject, com.tormelin.Server server)
        {
            if (server != null)
            {
                AccessRightsModel[] models = AccessRightsActionUtils.getAccessRightsModels(sdkObject);
                if (models != null)
                {
                    AccessRightsAdminComponent component = new AccessRightsAdminComponent();
                    component.setServer(server);
                    component.setACLModels(models);
                    DialogUtils.showOKCancelWithPack(component, null, parent, SDKDisplayNames.getAccessRightsTitle(sdkObject), component, null);
                }
            }
            return;
        }
        
        /// <summary>
        /// Returns null for null input, when the server does not support the needed rights, and for
        /// any object that matches none of the kinds below.
        /// </summary>
        public static AccessRightsModel[] getAccessRightsModels(object sdkObject)
        {
            if (sdkObject == null)
            {
                return null;
            }
            if (sdkObject is com.tormelin.Server)
            {
                AccessRightsModel[] models = new AccessRightsModel[1];
                models[0] = new ServerAccessRightsModel((com.tormelin.Server)sdkObject);
                return models;
            }
            if (sdkObject is com.tormelin.Type)
            {
                com.tormelin.Type type = (com.tormelin.Type)sdkObject;
                if (!AccessRightsVersions.isComponentRightsSupported(type.getServer()))
                {
                    return null;
                }
                // A type gets three models: its own component rights, plus filter and query rights
                // for its server.
                AccessRightsModel[] models = new AccessRightsModel[3];
                models[0] = new ComponentAccessRightsModel(type);
                models[1] = new FilterAccessRightsModel(type.getServer());
                models[2] = new QueryAccessRightsModel(type.getServer());
                return models;
            }
            if (sdkObject is com.tormelin.Filter)
            {
                com.tormelin.Filter filter = (com.tormelin.Filter)sdkObject;
                if (!AccessRightsVersions.isFilterRightsSupported(filter.getType()))
                {
                    return null;
                }
                AccessRightsModel[] models = new AccessRightsModel[1];
                models[0] = new FilterAccessRightsModel(filter);
                return models;
            }
            if (sdkObject is com.tormelin.Query)
            {
                com.tormelin.Query query = (com.tormelin.Query)sdkObject;
                if (!AccessRightsVersions.isQueryRightsSupported(query.getType()))
                {
                    return null;
                }
                AccessRightsModel[] models = new AccessRightsModel[1];
                models[0] = new QueryAccessRightsModel(query);
                return models;
            }
            if (sdkObject is com.tormelin.PromotionState)
            {
                com.tormelin.PromotionState state = (com.tormelin.PromotionState)sdkObject;
                if (!AccessRightsVersions.isPromotionRightsSupported(((com.tormelin.TypedResource)state).getType().getServer()))
                {
                    return null;
                }
                AccessRightsModel[] models = new AccessRightsModel[1];
                models[0] = new PromotionAccessRightsModel(state);
                return models;
            }
            // File is tested before the general item branch, so a file gets file rights rather
            // than item rights.
            if (sdkObject is com.tormelin.File)
            {
                AccessRightsModel[] models = new AccessRightsModel[1];
                models[0] = new FileAccessRightsModel((com.tormelin.File)sdkObject);
                return models;
            }
            // Files are handled above, and folders fall through to the list building below.
            if (sdkObject is com.tormelin.Item && !(sdkObject is com.tormelin.File) && !(sdkObject is com.tormelin.Folder))
            {
                AccessRightsModel[] models = new AccessRightsModel[1];
                models[0] = new ItemAccessRightsModel((com.tormelin.Item)sdkObject);
                return models;
            }
            // Collects models for the project, view or folder branch. For any other object, server
            // stays null and the method returns null below.
            ObjectList list = new ObjectList();
            com.tormelin.Server server = null;
            if (sdkObject is com.tormelin.Project)
            {
                com.tormelin.Project project = (com.tormelin.Project)sdkObject;
                server = project.getServer();
                list.add(new ProjectAccessRightsModel(project));
                list.add(new ViewAccessRightsModel((com.tormelin.Type)server.getTypes().VIEW));
                if (AccessRightsVersions.isPromotionRightsSupported(server))
                {
                    list.add(new PromotionAccessRightsModel((com.tormelin.Type)server.getTypes().PROMOTION_STATE));
                }
            }
            else if (sdkObject is com.tormelin.View)
            {
                com.tormelin.View view = (com.tormelin.View)sdkObject;
                server = view.getServer();
                list.add(new ViewAccessRightsModel(view));
                if (AccessRightsVersions.isPromotionRightsSupported(server))
                {
                    list.add(new PromotionAccessRightsModel((com.tormelin.Type)server.getTypes().PROMOTION_STATE));
                }
            }
            else if (sdkObject is com.tormelin.Folder)
            {
                com.tormelin.Folder folder = (com.tormelin.Folder)sdkObject;
                server = ((com.tormelin.TypedResource)folder).getServer();
                list.add(new FolderAccessRightsModel(folder));
            }
            if (server == null)
            {
                return null;
            }
            // Added for all three kinds: folder-type rights, then file, change request,
            // requirement, task and topic types wherever the server defines them.
            list.add(new FolderAccessRightsModel((com.tormelin.Type)server.getTypes().FOLDER));
            if (server.getTypes().FILE != null)
            {
                list.add(new FileAccessRightsModel((com.tormelin.Type)server.getTypes().FILE));
            }
            if (server.getTypes().CHANGE_REQUEST != null)
            {
                list.add(new ItemAccessRightsModel((com.tormelin.Type)server.getTypes().CHANGE_REQUEST));
            }
            if (server.getTypes().REQUIREMENT != null)
            {
                list.add(new ItemAccessRightsModel((com.tormelin.Type)server.getTypes().REQUIREMENT));
            }
            if (server.getTypes().TASK != null)
            {
                list.add(new ItemAccessRightsModel((com.tormelin.Type)server.getTypes().TASK));
            }
            if (server.getTypes().TOPIC != null)
            {
                list.add(new ItemAccessRightsModel((com.tormelin.Type)server.getTypes().TOPIC));
            }
            // The first entry is a FolderAccessRightsModel only for a folder, so change-package
            // and trace rights are added only for projects and views. Example: a project on a
            // server with every built-in type and promotion support lists project, view,
            // promotion, folder, file, change request, requirement, task, topic, change package
            // and trace models, then any custom component types.
            if (!(list.get(0) is FolderAccessRightsModel))
            {
                if (server.getTypes().CHANGE_PACKAGE != null)
                {
                    list.add(new CPAccessRightsModel(server.getTypes().CHANGE_PACKAGE));
                }
                if (server.getTypes().TRACE != null)
                {
                    list.add(new TraceAccessRightsModel(server.getTypes().TRACE));
                }
            }
            com.tormelin.TypeCollection types = server.getTypes();
            // Adds item rights for each remaining component type, skipping the built-in types
            // already listed and registry types.
            for (int i = 0; i < ((com.tormelin.TormeLinCollection)types).size(); i++)
            {
                com.tormelin.Type type = (com.tormelin.Type)((com.tormelin.TormeLinCollection)types).get(i);
                if (type.isComponentType() && !AccessRightsActionUtils.existingComponentType(type) && !SDKTypeUtils.isRegistryType(type))
                {
                    list.add(new ItemAccessRightsModel(type));
                }
            }
            AccessRightsModel[] result = new AccessRightsModel[list.size()];
            list.toArray(result);
            return result;
        }
        
        /// <summary>
        /// True for the built-in types that the component-type loop must skip, so none of them gets
        /// a second item-rights model; audit types are skipped as well, even though no audit model
        /// is added above.
        /// </summary>
        private static bool existingComponentType(com.tormelin.Type t)
        {
            if (t is com.tormelin.Project.Type
                || t is com.tormelin.Audit.Type
                || t is com.tormelin.File.Type
                || t is com.tormelin.Folder.Type
                || t is com.tormelin.ChangeRequest.Type
                || t is com.tormelin.Requirement.Type
                || t is com.tormelin.Topic.Type
                || t is com.tormelin.Trace.Type
                || t is com.tormelin.ChangePackage.Type
                || t is com.tormelin.Task.Type)
            {
                return true;
            }
            return false;
        }
        
        public AccessRightsActionUtils()
            : base()
        {
            return;
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public new virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
