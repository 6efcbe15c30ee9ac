/*
 * Collection of ViewMember objects that can be read by index, searched by ID, made read-only, and
 * turned into arrays or other item collections. It can also be filtered by IDs or by validity, and
 * populated or refreshed with properties given as objects or by name.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface IViewMembers {
        ViewMember getAt(int index);
        int size();
        bool contains(Object vm);
        Object get(int index);
        int indexOf(Object vm);
        int positionOf(Object vm);
        ViewMember find(int id);
        void setReadOnly();
        bool isReadOnly();
        ViewMember[] toArray(ViewMember[] arr);
        Item[] toItemArray();
        ViewMemberCollection toElreviaItems();
        com.quavavio.tormelin.Items toQuavaVioItems();
        IViewMembers getValid(bool validIsNew);
        IViewMembers getFromIDs(int[] IDs, bool validIsMatch);
        int[] getIDs();
        int[] getValidIDs();
        void refresh(Property[] properties);
        void populate(Property[] properties);
        void populate(String[] propertyNames);
    }
}
