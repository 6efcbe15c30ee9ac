/*
 * Lets a user pick entries for a user-list property by offering the server's active users as
 * candidate values and turning stored user IDs into display names. setProperty is the only way to
 * attach the property. It checks the property kind before casting it to ObjectArrayProperty. Both
 * getAllPossibleValues and getValueDisplay reach the server through that stored property. When the
 * server reports support for release-sixteen features, suspended accounts are dropped from the
 * candidates.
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

public class UserListPropertyEditorModel : ComboPropertyEditorModel {
   /// <summary>
   /// Leaves m_prop null, so setProperty must be called before getAllPossibleValues or
   /// getValueDisplay.
   /// </summary>
   public UserListPropertyEditorModel() {
   }
   public UserListPropertyEditorModel(Property prop, int[] ids) : base(ids, true) {
      this.setProperty(prop);
   }
   /// <summary>
   /// Throws IllegalArgumentException naming the property when it is not a user-list property.
   /// </summary>
   private void  validate(Property prop) {
      if (!SDKTypeUtils.isUserListProperty(prop)) {
         throw new IllegalArgumentException(PROP_NOT_ENUM_EXCEPTION+prop.getName());
      }
   }
   public virtual void  setProperty(Property prop) {
      // Validation runs before the cast, so a wrong property gets the named argument error rather
      // than a failed cast.
      this.validate(prop);
      m_prop = (com.tormelin.ObjectArrayProperty) prop;
   }
   public virtual Property getProperty() {
      return m_prop;
   }
   public override int[] getAllPossibleValues() {
      Server server = m_prop.getServer();
      User[] users = server.getActiveUsers();
      // Suspended users are filtered only on servers with release-sixteen features; on other
      // servers every active user is offered.
      if (server.getSupportedFeatures().supportsReleaseSixteenZeroFeatures()) {
         Vector filteredList = new Vector();
         for (int i = 0; i < users.Length; i++) {
            if (!User.Status.SUSPENDED.Equals(users[i].getAccountStatus())) {
               filteredList.addElement(users[i]);
            }
         }
         // The Vector holds only the kept users and is copied back into a typed array.
         users = (User[])filteredList.toArray(new User[0]);
      }
      return SDKTypeUtils.getCodes(users);
   }
   public override IconInfo getValueIcon(int enumValue) {
      return null;
   }
   /// <summary>
   /// An ID that findUser cannot resolve, such as a deleted user, is shown as the raw ID as a
   /// placeholder.
   /// </summary>
   public override string getValueDisplay(int value) {
      User u = m_prop.getServer().findUser(value);
      if (u == null) {
         return value.ToString();
      }
      return u.getDisplayName();
   }
   private const string PROP_NOT_ENUM_EXCEPTION = "property is not of type User List: ";
   private com.tormelin.ObjectArrayProperty m_prop;
}
}
