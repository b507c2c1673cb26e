/*
 * A data exception that records which entity type was not found. It carries that type's full name
 * through serialization.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Text;

namespace  ZaltaRio.Data.Shared
{

    [Serializable]
    public class EntityNotFoundException : DataException
    {
        public EntityNotFoundException(Type entityType, string message) : base(message)
        {
            // A null type is rejected before FullName is read, which would otherwise throw a less
            // clear exception.
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            EntityTypeName = entityType.FullName;
        }

        /// <summary>
        /// This restores EntityTypeName from the same key that GetObjectData writes.
        /// </summary>
        protected EntityNotFoundException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            EntityTypeName = info.GetString("EntityTypeName");
        }

        public string EntityTypeName { get; set; }

        public override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("EntityTypeName", EntityTypeName);
        }
    }

}
