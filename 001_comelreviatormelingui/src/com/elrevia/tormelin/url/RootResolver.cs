/*
 * Acts as the top level of URL resolution and has no choices of its own. Its constructor registers
 * the four top-level names Project, Type, User and Group against shared resolver instances, and
 * its overrides return empty answers.
 */
using System;

namespace com.elrevia.tormelin.url
{
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class RootResolver:AbstractResolver
	{
        public RootResolver()
        {
            register("Project", PROJECT_RESOLVER);
            register("Type", TYPE_RESOLVER);
            register("User", USER_RESOLVER);
            register("Group", GROUP_RESOLVER);
        }
        /// <summary>
        /// These are static, so every RootResolver registers the same four resolver objects. C#
        /// runs these initializers before the first constructor call, so register never receives a
        /// null resolver.
        /// </summary>
        private static com.elrevia.tormelin.url.Resolver USER_RESOLVER = new com.elrevia.tormelin.url.UserResolver();
        private static com.elrevia.tormelin.url.Resolver GROUP_RESOLVER = new com.elrevia.tormelin.url.GroupResolver();
        private static com.elrevia.tormelin.url.Resolver TYPE_RESOLVER = new com.elrevia.tormelin.url.TypeResolver();
        private static com.elrevia.tormelin.url.Resolver PROJECT_RESOLVER = new com.elrevia.tormelin.url.ProjectResolver();
        public override System.Object[] getChoices(System.Object context)
        {
            return null;
        }
        public override bool sameName(System.Object choice, Segment s)
        {
            return false;
        }
        public override int getID(System.Object choice)
        {
            return -1;
        }
        public override System.String nameNotFoundMessage()
        {
            return null;
        }
        public override System.String idNotFoundMessage()
        {
            return null;
        }
    }
}
