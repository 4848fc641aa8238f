#!/bin/bash
# Starts the site on a fresh database and checks each job through its pages.
cd "$(dirname "$0")/.."
site=src/Main_Project/Digital_Library/Digital_Library
db=$site/App_Data/Library.db
export PORT=8081 BACKEND_PORT=9001
url=http://127.0.0.1:$PORT pass=0 fail=0 jar=$(mktemp)
rm -f $db $site/Files/*.jpg
./start.sh & pid=$!
for i in $(seq 90); do curl -s -o /dev/null $url/User/News && break; sleep 1; done

# check EXPECT TEXT PATH [curl args]: EXPECT is the status or the redirect's path, TEXT is in the body (!TEXT is not)
check() {
    local r=$(curl -s -w '\n%{http_code} %{redirect_url}' -b $jar -c $jar "${@:4}" "$url/$3") s
    s=${r##*$'\n'}
    if [[ ($s == "$1 " || $s == "302 $url/$1") && ($2 == !* && $r != *"${2#!}"* || $2 != !* && $r == *"$2"*) ]]
    then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $3 ($s)"; fi
}
same() { [[ $1 == "$2" ]] && pass=$((pass+1)) || { fail=$((fail+1)); echo "FAIL: $1 is not $2"; }; }

check 200 "<h1>Welcome" ""
for p in AboutUs:"About us" ContactUs:"Contact us" Services:Services News:News; do check 200 "<h1>${p#*:}</h1>" User/${p%%:*}; done
sqlite3 $db "INSERT INTO Books (BName, BWriter, CategoryName) VALUES ('Dune', 'Herbert', 'Novel')"
check 200 "<td>Dune</td><td>Herbert</td><td>Novel</td>" User/Collection

check User/LogIn "" Admin/UserDetail
check Admin/AdminIndex "" User/LogInValid -d "Name=admin&Password=admin"
for a in ShowProfile UserDetail MoreDetail BookDetail MoreBook Books Categories ShowCategories; do check 200 "href=\"/Admin/$a\"" Admin/AdminIndex; done
check 200 "No readers yet" Admin/MoreDetail
check Admin/ShowProfile "" Admin/Save -d "Name=admin&Email=boss@library&Password=admin&Address=Main"
check 200 "boss@library" Admin/ShowProfile
check Admin/UserDetail "" Admin/AddUser -d "Name=added&Email=a@b&Password=pw&Address=Hill"
check 200 "<td>added</td>" Admin/UserDetail
check 200 "!<td>admin</td>" Admin/UserDetail
id=$(sqlite3 $db "SELECT Id FROM Users WHERE Name = 'added'")
check 200 'value="added"' Admin/UpdateUser1/$id
check Admin/MoreDetail "" Admin/UpdateUser -d "Id=$id&Name=renamed&Email=a@b&Password=pw&Address=Hill"
check 200 "<td>renamed</td>" Admin/MoreDetail
check Admin/MoreDetail "" Admin/DeleteUser -d "Id=$id"
check 200 "!renamed" Admin/MoreDetail

check User/SignUp2 "" User/SignUpValid -d "Name=reader&Password=pw&Email=r@x&Address=Town"
same "$(sqlite3 $db "SELECT Role FROM Users WHERE Name = 'reader'")" User
check User/SignUp4 "" User/SignUpValid -d "Name=reader&Password=pw&Email=r@x&Address=Town"
check User/ShowProfile "" User/LogInValid -d "Name=reader&Password=pw"
check User/LogIn "" User/LogInValid -d "Name=reader&Password=wrong"
check 200 "DownloadBook" User/ShowProfile
echo book text > $site/Files/book.jpg
check 200 'href="/Files/book.jpg"' User/DownloadBook
check 200 "book text" Files/book.jpg
check User/LogIn "" Admin/AdminIndex
check Admin/AdminIndex "" User/LogInValid -d "Name=admin&Password=admin"

check Admin/Nothing "" Admin/BookAdd -d "BName=Emma&WName=Austen&CName=Novel"
check 200 "<td>Emma</td>" Admin/BookDetail
check 200 "<td>Emma</td>" Admin/MoreBook
id=$(sqlite3 $db "SELECT Id FROM Books WHERE BName = 'Emma'")
check 200 'value="Emma"' Admin/UpdateBook1/$id
check Admin/MoreBook "" Admin/UpdateBook -d "Id=$id&BName=Persuasion&WName=Austen&CName=Novel"
check 200 "<td>Persuasion</td>" Admin/MoreBook
for id in $(sqlite3 $db "SELECT Id FROM Books"); do check Admin/MoreBook "" Admin/BookDelete -d "Id=$id"; done
check Admin/Nothing "" Admin/MoreBook
check Admin/ShowCategories "" Admin/CategoriesAdd -d "AddCategory=Poetry"
check 200 "Poetry" Admin/ShowCategories
check Admin/ShowCategories "" Admin/CategoriesDelete -d "Id=Poetry"
check Admin/Nothing "" Admin/ShowCategories
check Admin/Congrats "" Admin/SaveImage -F Name=cover -F "File=@-;filename=c.jpg" <<< "cover image"
check 200 "cover image" Files/cover.jpg

kill $pid; wait $pid
rm -f $site/Files/*.jpg $jar
echo "$pass passed, $fail failed"
[ $fail = 0 ]
