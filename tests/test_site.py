# The site's jobs, run as a browser runs them, over HTTP against the site that "./run test" started.
import html, os, re, requests, subprocess

BASE = "http://127.0.0.1:%s/" % os.environ.get("PORT", "8080")
PAGE = BASE + "ecr_posnosetup.aspx?Sel=ECR_PosNoSetup"
DETAIL = "ASPxGridView1$detail$ASPxGridView2"


def fields(page):
    # What the browser posts: the inputs, and the chosen option of each select not disabled.
    data = {}
    for tag in re.findall(r"<input[^>]*>", page):
        value = re.search(r'value="([^"]*)"', tag)
        data[re.search(r'name="([^"]*)"', tag)[1]] = html.unescape(value[1]) if value else ""
    for name, attributes, options in re.findall(r'<select name="([^"]*)"([^>]*)>(.*?)</select>', page, re.S):
        if "disabled" not in attributes:
            data[name] = (re.search(r'selected="selected" value="([^"]*)"', options) or re.search(r'value="([^"]*)"', options))[1]
    return data


def sign_in(user):
    session = requests.Session()
    session.get(BASE + "MainPage.aspx", params={"user": user})
    return session, session.get(PAGE)


def click(session, page, argument, target="ASPxGridView1", **values):
    # Follows a grid's link; values are what the user put in its edit row.
    assert argument.startswith("filter") or "'%s','%s'" % (target, argument) in page
    values = {target + "$edit$" + name: value for name, value in values.items()}
    return session.post(PAGE, data=dict(fields(page), __EVENTTARGET=target, __EVENTARGUMENT=argument, **values)).text


def db(sql):
    return subprocess.run(["mysql", "-N", "dbo", "-e", sql], capture_output=True, text=True, check=True).stdout.split()


def rows(page):
    return re.findall(r"<tr onmouseover=.*?</tr>", page, re.S)


def index(page, number):
    return [n for n, row in enumerate(rows(page)) if "<td>%s</td>" % number in row][0]


def add(session, page, number, **values):
    return click(session, click(session, page, "edit:-2"), "update", ECR_NO=number, **values)


def test_sign_in_reaches_the_page():
    assert sign_in("admin")[1].url == PAGE


def test_user_without_the_menu_right_is_sent_to_the_main_page():
    assert sign_in("guest")[1].url == BASE + "MainPage.aspx?Sel=ECR_PosNoSetup"


def test_register_list_shows_store_and_password_mode_names():
    page = sign_in("admin")[1].text
    assert len(rows(page)) == 4 and "#FFBB33" in rows(page)[0]
    assert re.search(r"<td>01</td><td><span[^>]*>台北店</span></td>.*<span[^>]*>輸入密碼</span>", rows(page)[index(page, "01")], re.S)


def test_store_user_sees_and_chooses_only_his_store():
    session, response = sign_in("taipei")
    page = click(session, response.text, "edit:-2")
    assert len(rows(page)) == 2 and "台中店" not in "".join(rows(page)) + re.search(r"cbNO_STORE.*?</select>", page, re.S)[0]


def test_add_register_stores_it_with_its_pos_key_and_a_log_row():
    session, response = sign_in("admin")
    assert "台中店" in rows(add(session, response.text, "21", cbNO_STORE="002"))[-1]
    assert db("select ECR_FLOOR, ECR_OPER, CREATE_ID, (select count(*) from POS_key where NO_STORE = '002' and ECR_NO = '21'),"
              " (select count(*) from SYS_statusrecord where MESG like '%RowInserted : 0 (INSERT,,002,21,%')"
              " from POS_ecrdat where ECR_NO = '21'") == ["002", "公共台", "系統管理員", "1", "1"]


def test_add_checks_number_store_and_vendor():
    session, response = sign_in("admin")
    for number, values, error in [("", {}, "請輸入機號"), ("01", {"cbNO_STORE": "001"}, "該店機號已經存在"),
                                  ("22", {"cbECR_OPER": "專櫃自收銀", "cbVNDRNO": ""}, "請選擇廠商編號")]:
        page = add(session, response.text, number, **values)
        assert "新增錯誤" in page and error in page and len(rows(page)) == len(rows(response.text))


def test_edit_register_stores_it_and_keeps_number_and_store():
    session, response = sign_in("admin")
    page = click(session, response.text, "edit:%d" % index(response.text, "01"))
    assert re.search(r'value="01" readonly[^>]*ECR_NO', page) and re.search(r'cbNO_STORE"[^>]*disabled', page)
    click(session, page, "update", ECR_MEMO="櫃台", cbECR_OPER="美食餐廳", cbVNDRNO="V01")
    assert db("select ECR_NO, ECR_FLOOR, ECR_MEMO, ECR_OPER, VNDRNO from POS_ecrdat where MsgId = 'E1'") == ["01", "001", "櫃台", "美食餐廳", "V01"]


def test_delete_register_removes_it_and_its_pos_key():
    session, response = sign_in("admin")
    page = add(session, response.text, "23", cbNO_STORE="001")
    assert "<td>23</td>" not in click(session, page, "delete:%d" % index(page, "23"))
    assert db("select (select count(*) from POS_ecrdat where ECR_NO = '23'), (select count(*) from POS_key where ECR_NO = '23'),"
              " (select count(*) from SYS_statusrecord where MESG like '%RowDeleted : 0 (DELETE,23,%')") == ["0", "0", "1"]


def test_detail_row_shows_food_court_settings_as_yes_or_no():
    session, response = sign_in("admin")
    page = click(session, response.text, "detail:%d" % index(response.text, "02"))
    assert re.findall(r'labYN_\w+_0">(.)<', page) == ["是", "否", "是"]


def test_food_court_print_pages_must_be_a_whole_number():
    session, response = sign_in("admin")
    page = click(session, response.text, "detail:%d" % index(response.text, "02"))
    page = click(session, click(session, page, "edit:0", DETAIL), "update", DETAIL, PRNPAGES="abc")
    assert "請輸入列印份數" in page
    click(session, page, "update", DETAIL, PRNPAGES="3")
    assert db("select PRNPAGES from POS_foodfoundation where MsgId = 'F1'") == ["3"]


def test_header_filter_lists_the_stores_and_shows_the_one_picked():
    session, response = sign_in("admin")
    assert re.findall(r"<option[^>]*>([^<]*)</option>", response.text) == ["(All)", "001-台北店", "002-台中店"]
    page = click(session, response.text, "filter:[ECR_FLOOR] = '002'")
    assert rows(page) and all("台中店" in row for row in rows(page))
