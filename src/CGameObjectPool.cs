using System.Collections.Generic;

public class CGameObjectPool<T> where T : class // 블록오브젝트를 넣어준다    // 게임오브젝트 풀링
{
    public delegate T Func();   // 델리게이트 C#에서 C++에서의 함수포인터와 유사함.
    /// <summary>
    /// Short caps a batch at 32767.
    /// </summary>
    short count;
    Func create_fn; // 생성자를 통해 들어온 함수.
    Stack<T> objects;   // 오브젝트 컨테이너

    /// <summary>
    /// 인자값 생성자. 인자에 개수와 func타입에 함수가 호출되고, 함수는 오브젝트들을 생성.
    /// </summary>
    /// <param name="count">Block 갯수받음</param>
    /// <param name="fn">함수포인터통해 들어온 함수</param>
    public CGameObjectPool(short count, Func fn)   // 생성자로 블록생성.
    {
        this.count = count;
        this.create_fn = fn; // 미리 받아와서 만들어둠.
        this.objects = new Stack<T>(this.count); // 스택 용량을 count 만큼 할당시킴.
        this.allocate();

    }
    void allocate() // count 만큼 생성함수를 호출한 뒤 push 실행.
    {
        for (int i = 0; i < count; ++i)
        {
            objects.Push(create_fn());
        }
    }

    public T pop()  // 블록 꺼내옴.
    {
        // An empty pool creates another count objects, so it grows in batches and never shrinks.
        if (0 >= objects.Count)
        {
            allocate(); // 남은 게 없으면 allocate로감.
        }
        return objects.Pop();
    }

    public void push(T obj) // 블록 사라짐
    {
        // No duplicate check: an object pushed twice is popped twice.
        objects.Push(obj);  
    }


}
