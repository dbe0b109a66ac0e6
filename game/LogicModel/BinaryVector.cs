using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace LogicModel
{
    /// <summary>
    /// Множество состояний осцилляторов. Имеет сложение двоичных векторов.
    /// Компоненты стурктуры 0-ой, 1 или X = -1.
    /// </summary>
    [Serializable]
    public struct BinaryVector : IEnumerable<BVComponent>
    {
        public const int MaxSize = 32;               // Максимальный размер вектора.
        private const int ByteSize = 8;              // Размер байта.
        private static readonly System.Random random = new System.Random(); // Общий генератор случайных векторов.

        [SerializeField]
        private uint binaryVector;                   // Двоичный вектор состояний.
        [SerializeField]
        private int _size;                           // Размер состояния вектора.
        [SerializeField]
        private int _power;                          // Мощность множества.

        /// <summary>
        /// Создает вектор состояний заданной размерности.
        /// </summary>
        /// <param name="size">Размер вектора состояний.</param>

        private BinaryVector(int size, uint vector)
        {
            // Components are stored as bits of one uint, so the size must lie in 1..32.
            if (size <= 0 || size > MaxSize)
                throw new ArgumentOutOfRangeException("Vector size is less 0 or > " + MaxSize);

            _size = size;
            binaryVector = vector;
            // A struct constructor must assign every field before it may call an instance method
            // such as PowerCalc, so _power is set to zero first.
            _power = 0;
            _power = PowerCalc(vector);
        }

        /// <summary>
        /// Создает вектор состояний нулевой состояния.
        /// </summary>
        /// <param name="size">Размер вектора состояний.</param>
        private BinaryVector(int size)
            : this(size, 0U)
        {
        }

        /// <summary>
        /// Создает вектор состояний по заданной последовательности компонент.
        /// </summary>
        /// <param name="components">Последовательность компонент.</param>
        public BinaryVector(IEnumerable<BVComponent> componentsVector)
        {
            // The sequence is materialized once so that counting and indexing do not enumerate it
            // twice.
            List<BVComponent> cvList = componentsVector.ToList();
            if (cvList.Count == 0 || cvList.Count > MaxSize)
                throw new ArgumentOutOfRangeException("Number of elements in componentsVector is zero or > " + MaxSize);

            uint vector = 0U;
            for (int i = 0; i < cvList.Count; i++)
            {
                // Component i is stored in bit i, so index 0 is the lowest bit.
                vector |= (uint)cvList[i] << i;
            }

            _size = cvList.Count;
            binaryVector = vector;
            // A struct constructor must assign every field before it may call an instance method
            // such as PowerCalc, so _power is set to zero first.
            _power = 0;
            _power = PowerCalc(vector);
        }

        // Вычисляет мощность множества.
        // Функция, приведенная ниже, позволяет вычислить число ненулевых элементов вектора - отсюда его мощность.
        private int PowerCalc(uint vector)
        {
            uint v = vector;
            // This counts set bits in parallel by summing pairs, then nibbles, then bytes, then
            // halves. For 0b1011 the result is 3.
            v = v - ((v >> 1) & 0x55555555);                    // каждые 2 бита содержат число битов
            v = (v & 0x33333333) + ((v >> 2) & 0x33333333);     // каждые 4 бита содержат число битов
            v = (v + (v >> 4)) & 0x0F0F0F0F;                    // каждые 8 битов содержат число битов
            v = v + (v >> 8);                                   // каждые 16 битов содержат число битов
            v = v + (v >> 16);                                  // каждые 32 бита (биты миниз.слова) содержат число битов
            // The largest count is 32, which needs six bits, so the mask keeps exactly those six.
            return (int)(v & 0x0000003F);                       // число битов
        }

        /// <summary>
        /// Размер вектора состояний.
        /// </summary>
        public int size
        {
            get { return _size; }
        }

        /// <summary>
        /// Мощность вектора состояний.
        /// </summary>
        public int power
        {
            get { return _power; }
        }

        /// <summary>
        /// Возвращает копонент векторасостояний n-ого порядка.
        /// </summary>
        /// <param name="i">Номер состояния.</param>
        /// <returns>Состояние n-ого порядка.</returns>
        public BVComponent this[int i]
        {
            get
            {
                if (i < 0 || i >= size)
                    throw new ArgumentOutOfRangeException("BinaryVector vector index out of range");

                // The bit is shifted down to position 0, so the result is always 0 or 1.
                return (BVComponent)((binaryVector & (1U << i)) >> i);
            }
        }

        /// <summary>
        /// Является ли вектор состояний нулевым?
        /// </summary>
        public bool isZero
        {
            get { return (binaryVector == 0U); }
        }

        /// <summary>
        /// Добавление вектора к данному.
        /// </summary>
        /// <param name="secondVec">Слагаемый вектор.</param>
        public void AddVector(BinaryVector secondVec)
        {
            // In GF(2), addition is XOR, so adding a vector to itself gives zero. The cached power
            // is recomputed after every change to the bits.
            binaryVector ^= secondVec.binaryVector;
            _power = PowerCalc(binaryVector);
            _size = Math.Max(_size, secondVec.size);
        }

        /// <summary>
        /// Сделать вектор нулевым.
        /// </summary>
        public void MakeZero()
        {
            // The size is kept; only the bits and the cached power are cleared.
            binaryVector = 0U;
            _power = 0;
        }

        /// <summary>
        /// Сложить векторы в GF(2).
        /// </summary>
        /// <param name="firstVec">Первый вектор-слагаемое.</param>
        /// <param name="secondVec">Второй вектор-слагаемое.</param>
        /// <returns>Вектор-сумма.</returns>
        public static BinaryVector operator +(BinaryVector firstVec, BinaryVector secondVec)
        {
            // The result takes the larger size, so a size-3 vector added to a size-5 vector gives
            // size 5.
            int size = Math.Max(firstVec.size, secondVec.size);
            return new BinaryVector(size, (firstVec.binaryVector ^ secondVec.binaryVector));
        }

        /// <summary>
        /// Умножить векторы в GF(2).
        /// </summary>
        /// <param name="firstVec">Первый вектор-множитель.</param>
        /// <param name="secondVec">Второй вектор-множитель.</param>
        /// <returns>Вектор-произведение.</returns>
        public static BinaryVector operator *(BinaryVector firstVec, BinaryVector secondVec)
        {
            int size = Math.Max(firstVec.size, secondVec.size);
            return new BinaryVector(size, (firstVec.binaryVector & secondVec.binaryVector));
        }

        /// <summary>
        /// Equality compares only the bits, never the size, so an all-zero vector of size 3 equals
        /// one of size 5. GetHashCode follows the same rule.
        /// </summary>
        public static bool operator ==(BinaryVector firstVec, BinaryVector secondVec)
        {
            return (firstVec.binaryVector == secondVec.binaryVector);
        }

        public static bool operator !=(BinaryVector firstVec, BinaryVector secondVec)
        {
            return !(firstVec == secondVec);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<BVComponent> GetEnumerator()
        {
            // Only indices below size are yielded; higher bits are never shown.
            for (int i = 0; i < size; i++)
            {
                yield return this[i];
            }
        }

        /// <summary>
        /// obj must be a boxed BinaryVector. Any other type fails the cast, and null fails the
        /// unboxing; both throw.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (this == (BinaryVector)obj);
        }

        public override int GetHashCode()
        {
            return binaryVector.GetHashCode();
        }

        /// <summary>
        /// Строковое представление вектора.
        /// </summary>
        public override string ToString()
        {
            // The capacity is size plus two, one each for the parentheses. The output looks like
            // "(101)".
            StringBuilder sb = new StringBuilder(size + 2);
            sb.Append("(");
            foreach(BVComponent vc in this)
                sb.Append((byte)vc);
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Нулевой вектор заданной размерности.
        /// </summary>
        /// <param name="size">Размерность вектор.</param>
        /// <returns>Нулевой вектор.</returns>
        public static BinaryVector ZeroVector(int size)
        {
            return new BinaryVector(size);
        }

        /// <summary>
        /// Единичный вектор заданной размерности.
        /// </summary>
        /// <param name="size">Размерность вектор.</param>
        /// <returns>Единичный вектор.</returns>
        public static BinaryVector OneVector(int size)
        {
            // C# masks a uint shift count to five bits, so 1U << 32 would equal 1 and give 0
            // instead of all ones. That is why size 32 is handled separately.
            if (size == MaxSize)
                return new BinaryVector(size, 0xFFFFFFFF);
            // For size 3 this gives (1 << 3) - 1 = 7 = 0b111.
            uint vector = ((1U << size) - 1U);
            return new BinaryVector(size, vector);
        }

        /// <summary>
        /// Заданный вектор заданной размерности.
        /// </summary>
        /// <param name="size">Размерность вектор.</param>
        /// <param name="position">Позиция, в которой находится компонента =1. Нумерация слева направо с 0.</param>
        /// <returns>Вектор заданной размерности.</returns>
        public static BinaryVector OneComponentVector(int size, int position)
        {
            // Only the position is checked here; an invalid size is rejected by the constructor.
            if (position < 0 || position >= size)
                throw new ArgumentOutOfRangeException("Position out of range");
            uint vector = (1U << position);
            return new BinaryVector(size, vector);
        }

        /// <summary>
        /// Случайный вектор заданной размерности.
        /// </summary>
        /// <param name="size">Размерность вектор.</param>
        /// <returns>Случайный вектор.</returns>
        public static BinaryVector RandomVector(int size)
        {
            int vector = random.Next(Int32.MinValue, Int32.MaxValue);
            // The mask is skipped at size 32 for the same shift-count reason. For size 4 the mask
            // is 0xF, which clears every bit above the vector.
            if (size != MaxSize)
                vector &= ((1 << size) - 1);
            return new BinaryVector(size, (uint)vector);
        }
    }
}
