/*
 * Builds the candidate list and display text for a single-user combo editor, sorted by user name.
 * The server is taken from a constructor or from setServer, and every lookup goes through it. When
 * m_showInitialValue is true, the list starts with the -1 sentinel, which displays as an empty
 * string. IDs that findUser cannot resolve display as a formatted resource message containing the
 * ID.
 */
using System;
using java.util;
using java.lang;
using com.tormelin;
using com.elrevia.tormelin.gui.view;
namespace com.elrevia.tormelin.gui.model
{

#region Imports
using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;
using Label = com.tormelin.Label;
using List = java.awt.List;
using PromotionModel = com.tormelin.PromotionModel;
using PromotionState = com.tormelin.PromotionState;
using SDKDisplayNames = com.elrevia.tormelin.gui.model.SDKDisplayNames;
using Server = com.tormelin.Server;
using Item = com.tormelin.Item;
using Permission = com.tormelin.Permission;
using User = com.tormelin.User;
using Property = com.tormelin.Property;
using com.tormelin.util;
using com.elrevia.tormelin.gui.view;
using DateTime = com.tormelin.util.DateTime;
using SortCompare = com.tormelin.util.SortCompare;
#endregion

public class UserPropertyEditorModel : ComboPropertyEditorModel {
   /// <summary>
   /// Leaves m_server null, so setServer must be called before any lookup.
   /// </summary>
   public UserPropertyEditorModel() {
      m_server = null;
      m_showInitialValue = true;
   }
   public UserPropertyEditorModel(Server server, int initialValue) : base(initialValue, false) {
      m_server = null;
      m_showInitialValue = true;
      m_server = server;
   }
   public UserPropertyEditorModel(Server server, int initialValue, bool sort) : base(initialValue, sort) {
      m_server = null;
      m_showInitialValue = true;
      m_server = server;
   }
   public UserPropertyEditorModel(Server server, int initialValue, bool sort, bool showInitialValue) : base(initialValue, sort) {
      m_server = null;
      m_showInitialValue = true;
      m_server = server;
      // Passing false here drops the leading -1 entry and the addIfNeeded step from
      // getAllPossibleValues.
      m_showInitialValue = showInitialValue;
   }
   public virtual void  setServer(Server server) {
      m_server = server;
   }
   public virtual User findUser(int userID) {
      return m_server.findUser(userID);
   }
   public override int[] getAllPossibleValues() {
      User[] users = m_server.getActiveUsers();
      if (m_server.getSupportedFeatures().supportsReleaseSixteenZeroFeatures()) {
         Vector filteredList = new Vector();
         for (int i = 0; i < users.Length; i++) {
            if (!User.Status.SUSPENDED.Equals(users[i].getAccountStatus())) {
               filteredList.addElement(users[i]);
            }
         }
         users = (User[])filteredList.toArray(new User[0]);
      }
      int n = users.Length;
      // Sorts by the plain user name that UserNameView supplies, before the IDs are copied out.
      L10N.sort(users, new UserPropertyEditorModel.UserNameView(this));
      int[] values;
      int offset = 0;
      // For example, with three users and m_showInitialValue true, values becomes [-1, id1, id2,
      // id3] in name order, and each ID is shifted one slot by offset.
      if (m_showInitialValue) {
         values = new int[n+1];
         values[0] = -1;
         offset = 1;

      }else {
         values = new int[n];
         offset = 0;
      }
      for (int i = 0; i < n; ++i) {
         values[i+offset] = users[i].getID();
      }
      // The array with the sentinel goes through addIfNeeded together with the initial value; when
      // the flag is false, the array is returned unchanged.
      if (m_showInitialValue) return addIfNeeded(values, getInitialValue());
      return values;
   }
   public override string getValueDisplay(int value) {
     // The -1 sentinel from getAllPossibleValues maps to an empty label.
     if (value == -1) return UserPropertyEditorModel.EMPTY_STRING;
      User user = findUser(value);
      if(user != null)
         return user.getName();
      else
         return Res.formatKey(ResIDs.USER_PROPERTY_EDITOR_VALUE_DISPLAY, new object[] { new Integer(value) });
   }
   private const string EMPTY_STRING = "";
   private Server m_server;
   private bool m_showInitialValue;

   #region Classes

   // IN MEMORY CLASS FOR COMPARING USERS IN LIST
   public class UserNameView : StringView
   {
      /// <summary>
      /// Supplies the user's name as the sort text; the cast assumes every element is a User.
      /// </summary>
      public virtual string getText(object o)
      {
         return ((User) o).getName();
      }

      public UserNameView(UserPropertyEditorModel model)
      {
         this.m_model = model;
      }

      private UserPropertyEditorModel m_model;
   }
   #endregion
}
}
