/*
 * Base for stored models; Id is the SQLite primary key that every subclass inherits.
 */
using System;
using SQLite;

namespace ObriMex.Models
{
    public class EntityBase
    {
        [PrimaryKey, AutoIncrement]
        public Guid Id { get; set; }
    }
}
