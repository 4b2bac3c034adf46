/*
 * Wraps a List<T> and runs each member under one private lock, so single calls from different
 * threads never interleave. Queries that hand back data, such as FindAll, ToArray and ConvertAll,
 * return new collections rather than the inner list, so callers can use them after the lock is
 * released. It also implements IXmlSerializable, writing the list inside a SafeList element and
 * reading it back in the same shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Utility
{
    /// <summary>
    /// 线程安全的List
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public class ThreadSafeList<T> : IXmlSerializable
    {
        private List<T> _safeList;

        /// <summary>
        /// A private lock object, so code outside the class cannot take the same lock.
        /// </summary>
        private Object _locker = new Object();

        public ThreadSafeList()
        {
            lock (_locker)
            {
                _safeList = new List<T>();
            }
        }
        public ThreadSafeList(IEnumerable<T> collection)
        {
            lock (_locker)
            {
                // Copies the collection, so later changes to the source do not reach this list.
                _safeList = new List<T>(collection);
            }
        }
        public Int32 Count
        {
            get
            {
                lock (_locker)
                {
                    // Reports 0 when the inner list is null; the other members would throw in that
                    // case.
                    return _safeList != null ? _safeList.Count : 0;
                }
            }
        }
        /// <summary>
        /// Each get or set takes the lock on its own; checking Count and then indexing are two
        /// separate locks, so another thread can change the list in between.
        /// </summary>
        public T this[int index]
        {
            get
            {
                lock (_locker)
                {
                    return _safeList[index];
                }
            }
            set
            {
                lock (_locker)
                {
                    _safeList[index] = value;
                }
            }
        }
        /// <summary>
        /// 添加一个元素
        /// </summary>
        /// <param name="item"></param>
        public void Add(T item)
        {
            lock (_locker)
            {
                _safeList.Add(item);
            }
        }

        /// <summary>
        /// 添加一个集合
        /// </summary>
        /// <param name="collection"></param>
        public void AddRange(IEnumerable<T> collection)
        {
            lock (_locker)
            {
                _safeList.AddRange(collection);
            }
        }
        /// <summary>
        /// 对一个集合的所有元素进行操作
        /// </summary>
        /// <typeparam name="TOutput"></typeparam>
        /// <param name="func"></param>
        /// <returns></returns>
        public List<TOutput> ConvertAll<TOutput>(Func<T, TOutput> func)
        {
            List<TOutput> result = new List<TOutput>();
            // The whole loop holds the lock, so another thread cannot change the list mid-loop.
            lock (_locker)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    result.Add(func(this[i]));
                }
            }
            return result;
        }
        /// <summary>
        /// 判断一个元素是不是在集合里面
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public Boolean Contains(T item)
        {
            lock (_locker)
            {
                return _safeList.Contains(item);
            }
        }

        public void Clear()
        {
            lock (_locker)
            {
                _safeList.Clear();
            }
        }
        public Boolean Exists(Predicate<T> match)
        {
            lock (_locker)
            {
                return _safeList.Exists(match);
            }
        }
        public ThreadSafeList<T> FindAll(Predicate<T> match)
        {
            lock (_locker)
            {
                // The result is a separate list holding the matches; changing it does not affect
                // this one, though reference-type elements are shared.
                return new ThreadSafeList<T>(_safeList.FindAll(match));
            }
        }

        public Int32 FindIndex(Predicate<T> match)
        {
            lock (_locker)
            {
                return _safeList.FindIndex(match);
            }
        }
        /// <summary>
        /// Holds the lock for the whole loop, as ConvertAll does; the lock is re-entrant, so action
        /// may call back into this list on the same thread.
        /// </summary>
        public void ForEach(Action<T> action)
        {
            lock (_locker)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    action(this[i]);
                }
            }
        }
        public void Insert(Int32 index, T item)
        {
            lock (_locker)
            {
                _safeList.Insert(index, item);
            }
        }

        public Int32 IndexOf(T item)
        {
            lock (_locker)
            {
                return _safeList.IndexOf(item);
            }
        }
        public Boolean Remove(T item)
        {
            lock (_locker)
            {
                // Removes only the first equal element and returns false when none matches.
                return _safeList.Remove(item);
                 
            }
        }

        public void RemoveAt(int index)
        {
            lock (_locker)
            {
                _safeList.RemoveAt(index);
            }
        }

        /// <summary>
        /// 转化为数组
        /// </summary>
        /// <returns></returns>
        public T[] ToArray()
        {
            lock (_locker)
            {
                // A copy taken under the lock, which callers can iterate without holding it; the
                // class has no enumerator of its own.
                return _safeList.ToArray();
            }
        }
        public XmlSchema GetSchema()
        {
            lock (_locker)
            {
                return null;
            }
        }

        public  void ReadXml(XmlReader reader)
        {
            lock(_locker)
            {
                // The wrapper element is consumed first; if it is empty, the current contents are
                // left as they are.
                bool wasEmpty = reader.IsEmptyElement;
                reader.Read();
                if (wasEmpty)
                    return;

                // Each SafeList child holds a whole serialized List<T> and replaces _safeList, so
                // if several appear the last one wins; the final ReadEndElement consumes the
                // wrapper's end tag.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    XmlSerializer innerSerializer = new XmlSerializer(typeof(List<T>));
                    reader.ReadStartElement("SafeList");
                    _safeList = innerSerializer.Deserialize(reader) as List<T>;
                    reader.ReadEndElement();
                    reader.MoveToContent();
                }
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            lock (_locker)
            {
                XmlSerializer innerSerializer = new XmlSerializer(typeof(List<T>));
                // Writes the shape ReadXml expects: a SafeList element wrapping the XmlSerializer
                // output for List<T>.
                writer.WriteStartElement("SafeList");
                innerSerializer.Serialize(writer, this._safeList);
                writer.WriteEndElement();
            }
        }
    }
}
