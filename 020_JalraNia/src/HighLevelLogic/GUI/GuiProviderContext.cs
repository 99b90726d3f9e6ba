/*
 * Value that names which GUI a call is meant for, compared by ApiGuid and Id together.
 * InteractiveGui and AllGui are told apart by their fixed ApiGuid, while the string constructor
 * names a GUI by Id alone. Empty is the default struct value. Implementing
 * ILogicalThreadAffinative lets a value placed in the remoting CallContext travel with the logical
 * call.
 */
namespace JalraNia.HighLevelLogic.GUI
{
    using System;
    using System.Runtime.Remoting.Messaging;

    /// <summary>
    /// Kontekst dostęnego GUI.
    /// </summary>
    [Serializable]
    public struct GuiProviderContext : ILogicalThreadAffinative
    {
        private static readonly GuiProviderContext _empty = new GuiProviderContext();

        /// <summary>
        /// Pusty kontekst
        /// </summary>
        public static GuiProviderContext Empty
        {
            get
            {
                return _empty;
            }
        }

        private static readonly GuiProviderContext _interactive = new GuiProviderContext
        {
            ApiGuid = new Guid("BFB8180B-7A05-41f0-8F4F-2691122D44F7"),
            Id = string.Empty
        };

        /// <summary>
        /// Interaktywne GUI.
        /// </summary>
        public static GuiProviderContext InteractiveGui
        {
            get
            {
                return _interactive;
            }
        }

        private static readonly GuiProviderContext _all = new GuiProviderContext
        {
            ApiGuid = new Guid("2BEAB0CD-87FA-4036-BE8E-D7D057F258BB"),
            Id = string.Empty
        };

        /// <summary>
        /// GUI wszystkie.
        /// </summary>
        public static GuiProviderContext AllGui
        {
            get
            {
                return _all;
            }
        }

        /// <summary>
        /// Tworzy zadany kontekst.
        /// </summary>
        public GuiProviderContext(string id)
            : this()
        {
            // this() gives every field its default before the body runs, which lets the body
            // assign the auto-properties.
            this.Id = id;
            this.ApiGuid = Guid.Empty;
        }

        public Guid ApiGuid { get; set; }

        /// <summary>
        /// ID.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Null and objects of any other type compare unequal; a boxed GuiProviderContext is
        /// unboxed and compared by value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(null, obj))
            {
                return false;
            }
            if(obj is GuiProviderContext)
            return this.Equals((GuiProviderContext)obj);
            return false;
        }

        public bool Equals(GuiProviderContext other)
        {
            return ApiGuid.Equals(other.ApiGuid) && string.Equals(Id, other.Id);
        }

        public override int GetHashCode()
        {
            // Multiplying the guid hash by 397 before the XOR keeps the two parts from cancelling
            // when they hash alike; a null Id adds 0. Values that are equal by Equals get equal
            // hashes.
            return (ApiGuid.GetHashCode()*397) ^ (Id != null ? Id.GetHashCode() : 0);
        }

        /// <summary>
        /// Both operators call Equals(GuiProviderContext), so == compares values, not references.
        /// </summary>
        public static bool operator ==(GuiProviderContext left, GuiProviderContext right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(GuiProviderContext left, GuiProviderContext right)
        {
            return !left.Equals(right);
        }
    }
}
