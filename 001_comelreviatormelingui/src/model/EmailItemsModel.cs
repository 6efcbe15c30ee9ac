using System;
namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary> This class provides supporting functionality for all email menu actions related to email integration
	/// with StarDraw.
	/// 
	/// </summary>
	public class EmailItemsModel
	{
		
		/// <summary> This method generates the subject for the mail to send.
		/// 
		/// </summary>
		/// <param name="items">  The items to generate the subject line for.
		/// </param>
		public static System.String generateSubject(IViewMembers items)
		{
			// An empty selection gives an empty subject.
			if (items.size() == 0)
				return EMPTY_STRING;
			
			// Project, server and type for the subject all come from the first item; in the plural
			// form every item is named by that one type.
			com.tormelin.ViewMember item = items.getAt(0);
			com.tormelin.Server server = ((com.tormelin.TypedResource) item).getServer();
			
			System.String subjectSuffix = com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_SUBJECT_SUFFIX, new System.Object[]{item.getView().getProject().getName(), SDKDisplayNames.getLoggedInUserName(server)});
			
			if (items.size() == 1)
			{
				return com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_SUBJECT_SINGULAR, new System.Object[]{getEmailItemName(item), subjectSuffix});
			}
			else
			{
				return com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_SUBJECT_PLURAL, new System.Object[]{SDKDisplayNames.getTypeDisplayName(((com.tormelin.TypedResource) item).getType()), subjectSuffix});
			}
		}
	
		private const System.String HTML_BR = "<BR>";
		private const System.String HTML_LT = "&lt;"; 
		private const System.String HTML_GT = "&gt;";
		private const System.String HTML_AMP = "&amp;";
		private const System.String DETAILS_HTML_FILE_NAME = "details.html";
		private const System.String TEXT_HTML_MIME_TYPE = "text/html; charset=utf-8";
		private const System.String TEXT_XML_MIME_TYPE = "text/xml; charset=utf-8";
		private const System.String EMPTY_STRING = "";
		private const System.String TMP_EXT = "tmp";
		private const System.String ATT_FILE_NAME = "att";
		private const System.String ITEMS_FILE_NAME = "items";
		private const System.String SHORTCUT_TEMP_FILE_NAME = "StItem";
		private const System.String SHORTCUT_FILE_NAME = "StItem.stx";
		private const System.String UTF_HEADER = "<META http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">";
		private const System.String HTML_HTML = "<HTML>";
		private const System.String HTML_HTML_CLOSE = "</HTML>";
		private const System.String HTML_HEAD = "<HEAD>";
		private const System.String HTML_HEAD_CLOSE = "</HEAD>";
		private const System.String HTML_TITLE = "<TITLE>";
		private const System.String HTML_TITLE_CLOSE = "</TITLE>";
		private const System.String HTML_BODY = "<BODY>";
		private const System.String HTML_BODY_CLOSE = "</BODY>";
		

		/// <summary> This method will send the mail based off the arguments supplied.
		/// 
		/// </summary>
		/// <param name="items">            View members to send
		/// </param>
		/// <param name="itemsAsHTML">      Should details be bodied in the mail as hard HTML
		/// </param>
		/// <param name="to">               Main addressee
		/// </param>
		/// <param name="cc">               Carbon copied users
		/// </param>
		/// <param name="copyMyself">       Should I CC myself?
		/// </param>
		/// <param name="shortCut">         Should I add an StD shortcut
		/// </param>
		/// <param name="itemAttachments">  Should I add all items attachments
		/// </param>
		/// <param name="subject">          The subject of the message
		/// </param>
		/// <param name="body">             The message body
		/// </param>
		/// <param name="container">        The container for which the shortcut is generated if one is selected
		/// 
		/// </param>
		/// <seealso cref="com.elrevia.tormelin.gui.model.EmailItemsModel#generateSubject"> 
		/// </seealso>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public static void  sendMail(IViewMembers items, bool itemsAsHTML, com.tormelin.User[] to, com.tormelin.User[] cc, bool copyMyself, bool shortCut, bool itemAttachments, System.String subject, System.String body, ShortcutContainer container)
		{
			// Passed as includeURL, so URLs are left out of both the embedded text and the HTML
			// page.
			bool forEdgeOnly = false;
			
			com.tormelin.ViewMember firstItem = items.getAt(0);
			com.tormelin.Server server = ((com.tormelin.TypedResource) firstItem).getServer();
			// Mail with attachments is only sent through the SDK when the server revision level is
			// 74 or higher; below that, everything goes as plain mail.
			bool useSDKMail = (server.getRevisionLevel() >= 74?true:false);
			com.tormelin.View view = firstItem.getView();
			int user = server.getSession().getUser().getID();
			bool alreadyAMember = false;
			
			// The sender is copied on the mail only if they are not already in To or Cc, so they
			// never get a second copy.
			for (int i = 0; i < to.Length; ++i)
			{
				if (to[i].getID() == user)
				{
					alreadyAMember = true;
					break;
				}
			}
			
			if (!alreadyAMember)
			{
				for (int i = 0; i < cc.Length; ++i)
				{
					if (cc[i].getID() == user)
					{
						alreadyAMember = true;
						break;
					}
				}
			}
			
			//  send the mail
			com.tormelin.User[] bcc;
			if (!alreadyAMember && copyMyself == true)
				bcc = new com.tormelin.User[]{server.getSession().getUser()};
			else
				bcc = new com.tormelin.User[0];
			
			System.String emailBody;
			// When details go as an HTML attachment, the body is left as typed; otherwise the
			// property text is embedded in the body.
			if (itemsAsHTML)
				emailBody = body;
			else
				emailBody = com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_FULL_BODY, new System.Object[]{body, generateEmbeddedInfo(items, container, forEdgeOnly)});
			
			// The attachment path is used only when something is actually attached; with all three
			// flags off, the plain sendMail overload is called.
			if (useSDKMail && (itemAttachments || shortCut || itemsAsHTML))
			{
				System.Collections.ArrayList vAttachments = new System.Collections.ArrayList();
				System.Collections.ArrayList vTempFilesToClear = new System.Collections.ArrayList();
				
				try
				{
					if (itemsAsHTML)
						generateItemsHTML(items, vAttachments, vTempFilesToClear, container, forEdgeOnly);
					
					if (shortCut)
						generateShortCut(items, vAttachments, vTempFilesToClear, container);
					
					if (itemAttachments)
						gatherAttachments(items, vAttachments, vTempFilesToClear);
					
					com.tormelin.Server.EmailAttachment[] attachments = new com.tormelin.Server.EmailAttachment[vAttachments.Count];

                    for (int i = 0; i < vAttachments.Count; i++)
                    {
                        attachments[i] = (com.tormelin.Server.EmailAttachment)(System.Object)vAttachments[i];
                    }

                    server.sendMail(view, to, cc, bcc, subject, emailBody, attachments);


				}
				finally
				{
					
                    // Temp files are removed whether sending succeeds or throws; each helper
                    // records its file before writing it, so even partly written files are
                    // cleared.
                    destroyAttachments(vTempFilesToClear);
				}
			}
			else
			{
				server.sendMail(view, to, cc, bcc, subject, emailBody);
			}
		}
		
		
		/// <summary> This method will create a detail html file.
		/// 
		/// </summary>
		/// <param name="items">  The items to hardcode the details of.
		/// </param>
		/// <param name="list">  The list containing the new attachment.
		/// </param>
		/// <param name="tempfiles">  The list that contains the list of temp files to be destroyed.
		/// </param>
		/// <param name="container">  The container for opening the items in StD.
		/// </param>
		/// <param name="includeURL"> Flag to determine if URL should be included.
		/// </param>
		/// <returns> no return value
		/// 
		/// </returns>
		/// <seealso cref="com.elrevia.tormelin.gui.model.EmailItemsModel#sendMail"> 
		/// </seealso>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		private static void  generateItemsHTML(IViewMembers items, System.Collections.ArrayList list, System.Collections.ArrayList tempfiles, ShortcutContainer container, bool includeURL)
		{
			java.io.File file = new java.io.File(com.elrevia.tormelin.gui.util.RuntimeEnvironment.createTempFile(ITEMS_FILE_NAME, TMP_EXT));
			// The file is recorded for deletion before it is written, so it is still removed if
			// writing fails.
			tempfiles.Add(file);

            writeToFile(items, file, container, includeURL);
			list.Add(new com.tormelin.Server.EmailAttachment(file, DETAILS_HTML_FILE_NAME, TEXT_HTML_MIME_TYPE));
		}
		
		/// <summary> This method will create a short cut icon(sti) file and add it to the specified attachment list to be sent along with  the mail.
		/// 
		/// </summary>
		/// <param name="items">  The items to hardcode the details of.
		/// </param>
		/// <param name="list">  The list that contains the list of attachments to be sent.
		/// </param>
		/// <param name="tempfiles">  The list that contains the list of temp files to be destroyed.
		/// </param>
		/// <param name="container">  The container for opening the items in StD.
		/// 
		/// @since TormeLin SDK 5.2
		/// </param>
		/// <seealso cref="com.elrevia.tormelin.gui.model.EmailItemsModel#sendMail"> 
		/// </seealso>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        private static void generateShortCut(IViewMembers items, System.Collections.ArrayList list, System.Collections.ArrayList tempfiles, ShortcutContainer container)
		{
            java.io.File file = new java.io.File(com.elrevia.tormelin.gui.util.RuntimeEnvironment.createTempFile(SHORTCUT_TEMP_FILE_NAME, TMP_EXT));
            tempfiles.Add(file);
			
			Shortcut.createShortcut(file, container);
			list.Add(new com.tormelin.Server.EmailAttachment(file, SHORTCUT_FILE_NAME, TEXT_XML_MIME_TYPE));
		}
		
		/// <summary> This method will collect all attachments and insert them into the attachments list.
		/// 
		/// </summary>
		/// <param name="items">  The items to hardcode the details of.
		/// </param>
		/// <param name="list">  The list that contains the list of attachments to be sent.
		/// </param>
		/// <param name="tempfiles">  The list that contains the list of temp files to be destroyed.
		/// 
		/// </param>
		/// <seealso cref="com.elrevia.tormelin.gui.model.EmailItemsModel#sendMail"> 
		/// </seealso>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		private static void  gatherAttachments(IViewMembers items, System.Collections.ArrayList list, System.Collections.ArrayList tempfiles)
		{
			for (int i = 0; i < items.size(); ++i)
			{
				com.tormelin.ViewMember item = items.getAt(i);
				com.tormelin.Content[] contents = item.getAttachments();
				for (int j = 0; j < contents.Length; ++j)
				{
					java.io.File file = new java.io.File(com.elrevia.tormelin.gui.util.RuntimeEnvironment.createTempFile(ATT_FILE_NAME, TMP_EXT));
					tempfiles.Add(file);
					contents[j].toFile(file);
					// The attachment keeps the item's attachment name, but its data comes from the
					// temp file. The MIME type is left empty.
					com.tormelin.Server.EmailAttachment attachment = new com.tormelin.Server.EmailAttachment(file, contents[j].getName(), EMPTY_STRING);
					list.Add(attachment);
				}
			}
		}
		
		/// <summary> This method destroyes the temp files supplied in the input list.
		/// 
		/// </summary>
		/// <param name="list">  The list that contains the list of temp files to be destroyed.
		/// 
		/// </param>
		/// <seealso cref="com.elrevia.tormelin.gui.model.EmailItemsModel#sendMail"> 
		/// </seealso>
		private static void  destroyAttachments(System.Collections.ArrayList list)
		{
            foreach (java.io.File file in list)
            {
                try
                {
                    // A failed delete is ignored so the remaining temp files are still tried.
                    file.delete();
                }
                catch (System.Exception)
                {
                }
            }
		}
		
		/// <summary> Generate the embedded header information
		/// 
		/// </summary>
		/// <param name="items">  The items to hardcode the details of.
		/// </param>
        /// <param name="container">  The container for opening the items in StD.
		/// </param>
        /// <param name="includeURL"> Flag to determine if URL should be included.
		/// </param>
		/// <seealso cref="com.elrevia.tormelin.gui.model.EmailItemsModel#sendMail"> 
		/// </seealso>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        private static System.String generateEmbeddedInfo(IViewMembers items, ShortcutContainer container, bool includeURL)
        {
            //     Can't use the global settings here b/c the client
            //     process does not get updated when the server process makes changes.
            //     Reload it before each email send.
            com.tormelin.TormeLinClientOptions stco = com.tormelin.TormeLinClientOptions.getDefault();
            // Options are reloaded before use, so URLs reflect the current application server
            // setting.
            stco.reloadIfNeeded();

			com.tormelin.Filter filter = container.getFilter();
			// The properties listed for each item, and their order, follow the container filter's
			// columns.
			com.tormelin.Filter.Column[] columns = filter.getColumns();
			System.String embeddedInfo = EMPTY_STRING;
			
			for (int i = 0; i < items.size(); ++i)
			{
				com.tormelin.ViewMember item = items.getAt(i);

				if (i != 0)
					embeddedInfo = com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_EMBEDDED_INFO_SEPARATOR, new System.Object[]{embeddedInfo});


                //     Provide a URL for this item for the recipient
                //     ONLY if the Application Server URL has been set by the user.
                if (includeURL)
                {
                    System.String url = TransferableItems.getItemURL(item, stco);
                    if (url != null)
                        embeddedInfo = embeddedInfo + "[URL]: " + TransferableItems.getItemURL(item, stco) + "\r\n";
                }

				for (int j = 0; j < columns.Length; ++j)
				{
					// The property is looked up by ID on each item's own type, because column
					// properties may belong to a different type object.
					com.tormelin.Property prop = ((com.tormelin.TypedResource) item).getType().getProperties().find(columns[j].getProperty().getID());

					embeddedInfo = com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_EMBEDDED_INFO_DATA, new System.Object[]{embeddedInfo, SDKDisplayNames.getPropertyDisplayName(prop), SDKDisplayNames.getDisplayValue((com.tormelin.TypedResource) item, prop)});
				}
			}
			
			return embeddedInfo;
		}
		
		/// <summary> This method will create a complete html file.
		/// 
		/// </summary>
		/// <param name="items">  The items to hardcode the details of.
		/// </param>
		/// <param name="file">  The file to generate the result into.
		/// </param>
        /// <param name="container">  The container for opening the items in StD.
		/// </param>
        /// <param name="includeURL"> Flag to determine if URL should be included.
		/// </param>
		/// <seealso cref="com.elrevia.tormelin.gui.model.EmailItemsModel#sendMail"> 
		/// </seealso>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        private static void writeToFile(IViewMembers items, java.io.File file, ShortcutContainer container, bool includeURL)
        {
            //     Can't use the global settings here b/c the client
            //     process does not get updated when the server process makes changes.
            //     Reload it each time before using it.
            com.tormelin.TormeLinClientOptions stco = com.tormelin.TormeLinClientOptions.getDefault();
            stco.reloadIfNeeded();
            java.io.BufferedWriter writer = new java.io.BufferedWriter(new java.io.OutputStreamWriter(new java.io.FileOutputStream(file), com.elrevia.tormelin.gui.util.EncodingSupport.getUTF8()));
			// The charset META tag is written before <HTML>, ahead of the document element.
			writer.write(UTF_HEADER);
			writer.write(HTML_HTML + HTML_HEAD + HTML_TITLE);
			// The title text is escaped, like the property names and values below.
			writer.write(getEscapedString(generateSubject(items)));
			writer.write(HTML_TITLE_CLOSE + HTML_HEAD_CLOSE + HTML_BODY);
			
			try
			{
                com.tormelin.Filter filter = container.getFilter();
				com.tormelin.Filter.Column[] columns = filter.getColumns();
				
				for (int i = 0; i < items.size(); ++i)
				{
					com.tormelin.ViewMember item = items.getAt(i);
					if (i != 0)
						writer.write(com.elrevia.tormelin.gui.model.Res.getString(ResIDs.EMAIL_ITEMS_SEPARATOR));

                    //     Provide a URL for this item for the recipient
                    //     ONLY if the Application Server URL has been set by the user.
                    if (includeURL)
                    {
                        System.String url = TransferableItems.getItemURL(item, stco);
                        System.String urlText = TransferableItems.getItemURLDisplayName(item, stco);
                        if (url != null)
                        {
                            writer.write("[URL]: ");
                            writer.write("<a href=\"" + System.Net.WebUtility.HtmlEncode(url) + "\">" + com.elrevia.tormelin.gui.util.HTMLUtils.escape(urlText) + "</a><br>");
                        }
                    }

					for (int j = 0; j < columns.Length; ++j)
					{
						com.tormelin.Property prop = ((com.tormelin.TypedResource) item).getType().getProperties().find(columns[j].getProperty().getID());
						writer.write(com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_WRITE_INFO, new System.Object[]{getEscapedString(SDKDisplayNames.getPropertyDisplayName(prop)), getEscapedString(SDKDisplayNames.getDisplayValue((com.tormelin.TypedResource) item, prop))}));
					}
				}
			}
			finally
			{
				// The closing tags are always written and the file is closed even if a property
				// lookup throws. writer cannot be null here, because the constructor would have
				// thrown first.
				if (writer != null)
				{
					writer.write(HTML_BODY_CLOSE + HTML_HTML_CLOSE);
					writer.close();
				}
			}
		}
        private static System.String getEmailItemName(com.tormelin.ViewMember item)
        {
            com.tormelin.Type type = ((com.tormelin.TypedResource)item).getType();
            com.tormelin.PropertyCollection propCol = type.getProperties();

            // Files are named by name; change requests, topics and tasks by their number property.
            // Any other type uses the primary display.
            if (type is com.tormelin.File.Type)
            {
                return com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_FILE_DISPLAY, new Object[] { item.getValue(propCol.find("Name")) });
            }
            else if (type is com.tormelin.ChangeRequest.Type)
            {
                return com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_CHANGE_REQUEST_DISPLAY, new Object[] { item.getValue(propCol.find("ChangeNumber")) });
            }
            else if (type is com.tormelin.Topic.Type)
            {
                return com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_TOPIC_DISPLAY, new Object[] { item.getValue(propCol.find("TopicNumber")) });
            }
            else if (type is com.tormelin.Task.Type)
            {
                return com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.EMAIL_ITEMS_TASK_DISPLAY, new Object[] { item.getValue(propCol.find("StTaskNumber")) });
            }
            else
            {
                return com.elrevia.tormelin.gui.model.SDKDisplayNames.getItemPrimaryDisplay(item);
            }
        }
        private static System.String getEscapedString(System.String str)
        {
            if (null == str)
                return null;

            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            // CR, LF and CRLF each become one <BR>. Example: "a\r\nb" gives "a<BR>b". A CR is held
            // until the next character, so a trailing lone CR is dropped.
            bool prevWasCR = false;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '&')
                    buffer.Append(HTML_AMP);
                else if (c == '<')
                    buffer.Append(HTML_LT);
                else if (c == '>')
                    buffer.Append(HTML_GT);
                else if (c == '\r')
                    prevWasCR = true;
                else if (c == '\n')
                {
                    buffer.Append(HTML_BR);
                    prevWasCR = false;
                }
                else
                {
                    if (prevWasCR)
                    {
                        buffer.Append(HTML_BR);
                        prevWasCR = false;
                    }
                    buffer.Append(c);
                }
            }
            return buffer.ToString();
        }
    }
}
