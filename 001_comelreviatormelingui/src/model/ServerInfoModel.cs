/*
 * Adds, updates and removes server entries in a ServerInfoCollection, validating fields and
 * rejecting duplicate descriptions before changing the list. After each successful change the
 * whole list is saved to the default file. Removal and update also keep the default
 * ServerConnectionsModel in step. Validation and duplicate problems go to
 * ErrorHandler.handleMessage and make the method return false; a connect helper and a TCP-only
 * filter serve the callers.
 */
using System;
using com.ms.vjsharp.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public partial class ServerInfoModel
    {
        /// <summary>
        /// Compared against trimmed text, so a description or host of only spaces counts as blank.
        /// </summary>
        public const string EMPTY_STRING = "";
        public static Server connectServer(ServerInfo info)
        {
            // A new Server is built on every call, and connect is called only when isConnected
            // reports false.
            Server server = new Server(info);
            if(!server.isConnected())
                server.connect();
            return server;
        }
        /// <summary>
        /// Validates the server info, ensures its description is unique in the list
        /// and persists the list. Problems are reported through the errorHandler.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
        public static bool addServerInfo(ServerInfoCollection list, ServerInfo info, ErrorHandler handle)
        {
            if(list != null &&
                info != null && 
                validateServerInfo(info, handle))
            {
                // Uniqueness is judged by description alone; on a match the warning is shown and
                // the list is neither changed nor saved.
                if(list.find(info.getDescription()) != null)
                {
                    handle.handleMessage(null,
                                Res.formatKey(ResIDs.SERVER_ALREADY_EXISTS_WARNING_MSG,
                                    new object[] { info.getDescription() }),
                                    null, 0, 0, 0);
                    return false;
                }

                list.add(info);
                // Persist...
                java.io.File file = ServerInfoCollection.getDefaultFile();
                // The default file is rewritten only after the new entry is in the list.
                list.saveTo(file);
            }
            else
                return false;
            // A null list or info returns false without any handler message, unlike a validation
            // failure.
            return true;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
        public static bool removeServerInfo(ServerInfoCollection list, ServerInfo info, ErrorHandler handle)
        {
            // Removal does no validation and does not check that info is in the list.
            if(list != null && info != null)
            {
                list.remove(info);
                // remove a server from the connections database
                ServerConnectionsModel model = ServerConnectionsModel.getDefault();
                // The connections database drops the server before the list is saved.
                model.remove(info);

                // Persist...
                java.io.File file = ServerInfoCollection.getDefaultFile();
                list.saveTo(file);
            }
            else
                return false;
            return true;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
        public static  bool updateServerInfo(ServerInfoCollection list, 
                                                ServerInfo add, 
                                                ServerInfo remove, 
                                                ErrorHandler handle)
        {
            if(list != null && add != null && 
                validateServerInfo(add, handle))
            {
                // A kept description skips the duplicate check, so editing only the port of "Main"
                // passes; a new description already used by another entry is rejected.
                if(!add.getDescription().Equals( remove.getDescription() ) &&
                    list.find(add.getDescription() ) != null )
                {
                    handle.handleMessage(null,
                                Res.formatKey(ResIDs.SERVER_ALREADY_EXISTS_WARNING_MSG,
                                    new object[] { add.getDescription() }),
                                    null, 0, 0, 0);
                    return false;
                }

                // Wipe old info...
                list.remove(remove);
                // The old entry is removed first, so the list ends up holding the replacement
                // rather than both.
                list.add(add);

				// Persist...
				java.io.File file = ServerInfoCollection.getDefaultFile();
				list.saveTo(file);

                // also note in the server connections database, the server may
                // have changed.
                ServerConnectionsModel model = ServerConnectionsModel.getDefault();
                // The connections entry is renamed from the old info to the new one after the list
                // is saved.
                model.rename(remove, add);
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// The description and host must not be blank and the port must lie in 1 to 65535. The
        /// first problem found is reported through the handler.
        /// </summary>
        private static bool validateServerInfo(ServerInfo info, ErrorHandler handle)
        {
            string error = null;
            // The checks run in order and only the first failure is kept, so a blank description
            // with port 0 reports only the description error.
            if(info.getDescription() == null || info.getDescription().Trim().Equals(EMPTY_STRING))
                error = ResIDs.DESCRIPTION_BLANK_ERROR_MSG;
            else if(info.getHost() == null || info.getHost().Trim().Equals(EMPTY_STRING))
                error = ResIDs.HOST_BLANK_ERROR_MSG;
            else if(info.getPort() < 1 || info.getPort() > 65535)
                error = ResIDs.PORT_RANGE_ERROR_MSG;
            // A port of 0 or 70000 fails the range check, while 1 and 65535 pass.
            if(error != null)
            {
                // error holds a resource key, which Res.getString turns into the message text.
                handle.handleMessage(null, Res.getString(error), null, 0, 0, 0);
                return false;
            }
            return true;
        }
        public static bool hasUniqueDescription(ServerInfoCollection list, ServerInfo info, ErrorHandler handle)
        {
            // Same warning as in addServerInfo, but without validation or null checks.
            if(list.find(info.getDescription()) != null)
            {
                handle.handleMessage(null,
                                Res.formatKey(ResIDs.SERVER_ALREADY_EXISTS_WARNING_MSG,
                                    new object[] { info.getDescription() }),
                                    null, 0, 0, 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The UI just needs the list of servers that are TCP, so return only those.
        /// </summary>
        public static ServerInfo[] getTCPServers(ServerInfoCollection list)
        {
            java.util.Vector tcps = new java.util.Vector();
            ServerInfo[] infos = (ServerInfo[])list.toArray(new ServerInfo[0]);
            for(int i=0;i < infos.Length; i++)
            {
                // Only entries whose connection type equals the TCP type code are kept, in
                // collection order.
                if(infos[i].getConnectionType() == ServerInfo.TCPConnection.typeCode)
                    tcps.addElement(infos[i]);
            }
            // The result is sized to the match count, so five servers with three TCP ones give an
            // array of three.
            ServerInfo[] values = new ServerInfo[tcps.size()];
            tcps.copyInto(values);
            return values;
        }
    }
}
