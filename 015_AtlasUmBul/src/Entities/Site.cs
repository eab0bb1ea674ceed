/*
 * A named site keyed by a Guid; its properties are virtual so NHibernate can build proxies for it.
 */
using System;

namespace Atlas.Um.Bul.Entities
{
    public class Site
    {
        public virtual Guid Id { get; set; }
        public virtual string Name { get; set; }
    }
}
